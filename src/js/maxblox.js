// Client functions the MaxBlox pages call.

// field: the element whose client id ends with the server id (ids carry their naming containers)
function field(id) {
    return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]');
}

// disableThis: the pressed button shows the text and can't be pressed again while the form posts
function disableThis(id, text) {
    var button = document.getElementById(id);
    if (button == null) return;
    button.value = text;
    setTimeout(function () { button.disabled = true; }, 0);
}

// Stand-in for the WYSIWYG editor (outside code): the text area stays a plain text area.
function generate_wysiwyg(id) {
    var area = document.getElementById(id);
    if (area != null) { area.cols = 60; area.rows = 8; }
}

function required(ids, message) {
    for (var i = 0; i < ids.length; i++) {
        var f = field(ids[i]);
        if (f != null && (f.value == '' || f.value == '0')) {
            alert(message);
            f.focus();
            return false;
        }
    }
    return true;
}

// validateFields: a table before the wizard moves on
function validateFields() {
    return required(['select_table'], 'Select the table from the list');
}

// validateSelFields: a column, a condition and a value before a criterion is added
function validateSelFields() {
    return required(['Column_Name', 'cmbCondition', 'cmbValue'], 'Select the column, the condition and the value');
}

// validateSelselFields: a column and a value before a set is added
function validateSelselFields() {
    return required(['cmbConditionSet', 'txtValueSet'], 'Select the column and enter the value');
}

// keydown: Enter in a text box does not post the form
function keydown() {
    var e = window.event;
    return !(e && e.keyCode == 13);
}

// The renderer starts a text area's text with its indent (tabs): take it off as the page loads,
// so that it is not posted back as part of the text.
document.addEventListener('DOMContentLoaded', function () {
    var areas = document.getElementsByTagName('textarea');
    for (var i = 0; i < areas.length; i++) {
        areas[i].value = areas[i].value.replace(/^\t+/, '');
    }
});
