-- MaxBlox: seed rows. admin is the application administrator; alice reads the pages' objects and
-- sees what her custodian (admin) owns; bob holds no rights.
INSERT INTO sy_usr VALUES ('e51e0327224a2eb9', 'admin', 'Administrator', 'admin', 'Default', NULL),
 ('a11ce00000000001', 'alice', 'Alice', 'alice', 'Default', 'e51e0327224a2eb9'),
 ('b0b0000000000001', 'bob', 'Bob', 'bob', 'Default', NULL);
INSERT INTO sy_usr_rgt VALUES ('0a00000000000001', 'a11ce00000000001', 'message', 'read'),
 ('0a00000000000002', 'a11ce00000000001', 'format_masks', 'read'),
 ('0a00000000000003', 'a11ce00000000001', 'data_manipulation_rule', 'read');
INSERT INTO sy_mnu VALUES ('0d00000000000001', 'mn_message', 'System Messages', 'ps_message'),
 ('0d00000000000002', 'mn_format_masks', 'Format Masks', 'format_masks'),
 ('0d00000000000003', 'mn_dmr', 'Data Manipulation Rules', 'data_manipulation_rule');

INSERT INTO sy_obj VALUES ('0b000000000000a1', 'message', 'System Messages', 'my_message', 'e51e0327224a2eb9'),
 ('0b000000000000a2', 'format_masks', 'Format Masks', 'sy_format_masks', 'e51e0327224a2eb9'),
 ('0b000000000000a3', 'data_manipulation_rule', 'Data Manipulation Rules', 'sy_dmr', 'e51e0327224a2eb9'),
 ('0b000000000000a4', 'pageset', 'Page Sets', 'sy_pgs', 'e51e0327224a2eb9');
INSERT INTO sy_pgs VALUES ('0e00000000000001', 'ps_message', 'System Messages', '/Images/pageset.gif', 'e51e0327224a2eb9'),
 ('0e00000000000002', 'format_masks', 'Format Masks', '/Images/pageset.gif', 'e51e0327224a2eb9'),
 ('0e00000000000003', 'data_manipulation_rule', 'Data Manipulation Rules', '/Images/pageset.gif', 'e51e0327224a2eb9'),
 ('0e00000000000004', 'ps_pageset', 'Page Sets', '/Images/pageset.gif', 'e51e0327224a2eb9');
INSERT INTO sy_pg VALUES ('0c000000000000b1', 'message', 'ps_message', 'message', 1),
 ('0c000000000000b2', 'format_masks', 'format_masks', 'format_masks', 1),
 ('0c000000000000b3', 'data_manipulation_rule', 'data_manipulation_rule', 'data_manipulation_rule', 1),
 ('0c000000000000b4', 'pageset', 'ps_pageset', 'pageset', 1);
INSERT INTO sy_pg_ctr VALUES ('0f00000000000101', '0c000000000000b1', 'msg_id', 'Message Id', NULL, 'false', 1),
 ('0f00000000000102', '0c000000000000b1', 'msg_title', 'Title', NULL, 'true', 2),
 ('0f00000000000103', '0c000000000000b1', 'msg_desc', 'Description', NULL, 'false', 3),
 ('0f00000000000104', '0c000000000000b1', 'msg_language', 'Language', NULL, 'false', 4),
 ('0f00000000000105', '0c000000000000b1', 'owner_id', 'Owner', '92', 'true', 5),
 ('0f00000000000201', '0c000000000000b2', 'name', 'Name', NULL, 'true', 1),
 ('0f00000000000202', '0c000000000000b2', 'type', 'Type', NULL, 'true', 2),
 ('0f00000000000203', '0c000000000000b2', 'mask_string', 'Mask', NULL, 'false', 3),
 ('0f00000000000204', '0c000000000000b2', 'tooltip_message', 'Tooltip Message', NULL, 'false', 4),
 ('0f00000000000205', '0c000000000000b2', 'message_validator_tip', 'Message Validator Tip', NULL, 'false', 5),
 ('0f00000000000206', '0c000000000000b2', 'is_valid_empty', 'Is Valid Empty', NULL, 'false', 6),
 ('0f00000000000207', '0c000000000000b2', 'empty_value_message', 'Empty Value Message', NULL, 'false', 7),
 ('0f00000000000208', '0c000000000000b2', 'empty_value_blurred_message', 'Empty Value Blurred Message', NULL, 'false', 8),
 ('0f00000000000209', '0c000000000000b2', 'maximum_value', 'Maximum Value', NULL, 'false', 9),
 ('0f00000000000210', '0c000000000000b2', 'maximum_value_message', 'Maximum Value Message', NULL, 'false', 10),
 ('0f00000000000211', '0c000000000000b2', 'maximum_value_blurred_message', 'Maximum Value Blurred Message', NULL, 'false', 11),
 ('0f00000000000212', '0c000000000000b2', 'minimum_value', 'Minimum Value', NULL, 'false', 12),
 ('0f00000000000213', '0c000000000000b2', 'minimum_value_message', 'Minimum Value Message', NULL, 'false', 13),
 ('0f00000000000214', '0c000000000000b2', 'minimum_value_blurred_message', 'Minimum Value Blurred Message', NULL, 'false', 14),
 ('0f00000000000215', '0c000000000000b2', 'invalid_value_message', 'Invalid Value Message', NULL, 'false', 15),
 ('0f00000000000216', '0c000000000000b2', 'invalid_value_blurred_message', 'Invalid Value Blurred Message', NULL, 'false', 16),
 ('0f00000000000217', '0c000000000000b2', 'clear_mask_blur', 'Clear Mask On Blur', NULL, 'false', 17),
 ('0f00000000000218', '0c000000000000b2', 'prompt_character', 'Prompt Character', NULL, 'false', 18),
 ('0f00000000000219', '0c000000000000b2', 'validation_expression', 'Validation Expression', NULL, 'false', 19),
 ('0f00000000000220', '0c000000000000b2', 'owner_id', 'Owner', '92', 'true', 20),
 ('0f00000000000301', '0c000000000000b3', 'select_table', 'Table', NULL, 'false', 1),
 ('0f00000000000302', '0c000000000000b3', 'name', 'Name', NULL, 'false', 2),
 ('0f00000000000303', '0c000000000000b3', 'description', 'Description', NULL, 'false', 3),
 ('0f00000000000304', '0c000000000000b3', 'update_grouping', 'Grouping', NULL, 'false', 4),
 ('0f00000000000305', '0c000000000000b3', 'action', 'Action', NULL, 'false', 5),
 ('0f00000000000306', '0c000000000000b3', 'owner_id', 'Owner', '92', 'false', 6),
 ('0f00000000000401', '0c000000000000b4', 'pageset_id', 'Page Set Id', NULL, 'true', 1),
 ('0f00000000000402', '0c000000000000b4', 'pageset_name', 'Page Set Name', NULL, 'false', 2);
INSERT INTO sy_bnd VALUES ('0900000000000092', '92', 'sy_usr', 'af_row_id', 'user_id');
INSERT INTO sy_acr_mem VALUES ('0800000000000001', '3123fa00e7b08e2B', '=', 'Equal To', 1, NULL, NULL, 'e51e0327224a2eb9'),
 ('0800000000000002', '3123fa00e7b08e2B', '<>', 'Not Equal To', 2, NULL, NULL, 'e51e0327224a2eb9'),
 ('0800000000000003', '3123fa00e7b08e2B', '>', 'Greater Than', 3, NULL, NULL, 'e51e0327224a2eb9'),
 ('0800000000000004', '3123fa00e7b08e2B', '<', 'Less Than', 4, NULL, NULL, 'e51e0327224a2eb9'),
 ('ef85eebdfdd4e9a3', 'dmr_action', 'LIST', 'List', 1, NULL, NULL, 'e51e0327224a2eb9'),
 ('68c64a6fbe930223', 'dmr_action', 'UPDATE', 'Update', 2, NULL, NULL, 'e51e0327224a2eb9'),
 ('0800000000000005', 'cee69885ce44589c', 'owner_id', 'Owner', 1, NULL, 'select af_row_id as val, user_id as fld from sy_usr', 'e51e0327224a2eb9');

INSERT INTO my_message VALUES ('e000000000001000', '1000', 'Welcome', 'Welcome to MaxBlox.', NULL, 'a11ce00000000001'),
 ('e000000000001001', '1001', 'Maintenance', 'The system is down on Sunday.', NULL, 'e51e0327224a2eb9');
INSERT INTO sy_format_masks (af_row_id, name, type, mask_string, tooltip_message, message_validator_tip, is_valid_empty, clear_mask_blur, prompt_character, owner_id) VALUES
 ('f000000000000001', 'Phone', 'Number', '999-999-9999', 'A phone number', 'True', 'False', 'True', '_', 'a11ce00000000001'),
 ('f000000000000002', 'Birth date', 'Date', '99/99/9999', 'Day &amp; month', 'False', 'True', 'False', '_', 'e51e0327224a2eb9');
INSERT INTO sy_dmr VALUES ('0700000000000001', '0b000000000000a1', 'Old messages', 'Messages before 1001', NULL, 'LIST', 'e51e0327224a2eb9');

INSERT INTO DMR_TABLE (TABLE_MASTER_NO, TABLE_MASTER_ID, TABLE_ID, PRIMARY_KEY) VALUES (1, 'my_message', 1, 'af_row_id'), (2, 'sy_format_masks', 2, 'af_row_id');
INSERT INTO DMR_CATEGORY VALUES (1, 'Messages'), (2, 'Masks');
INSERT INTO DMR_TABLE_COLUMN VALUES (1, 1, 'msg_title', 1), (2, 1, 'msg_id', 2), (3, 2, 'name', 1);
INSERT INTO DMR_OPERATION1 VALUES ('', '1', 'Equal To', 1, 1), ('', '2', 'Not Equal To', 2, 1);
INSERT INTO DMR_OPERATION2 VALUES ('', '1', 'Equal To', 1, 2), ('', '3', 'Greater Than', 2, 2), ('', '4', 'Less Than', 3, 2);
INSERT INTO DMR_OPERATION3 VALUES ('', '1', 'Equal To', 1, 1), ('', '2', 'Not Equal To', 2, 1);

INSERT INTO af_format_masks (af_row_id, format_masks_name, format_masks_type, format_masks_tooltip_message, format_masks_message_validator_tip, format_masks_is_valid_empty, format_masks_clear_mask_blur, format_masks_validation_expression, owner_id) VALUES
 (1, 'Zip code', 'Number', 'A zip code', 'True', 'False', 'True', '^[0-9]{5}$', 'org1'),
 (2, 'Phone number', 'Number', 'A phone number', 'False', 'False', 'True', NULL, 'usr1');
INSERT INTO af_app VALUES ('', '--Select--'), ('app1', '/maxblox');
INSERT INTO af_organization VALUES ('org1');
INSERT INTO af_user VALUES ('usr1');
INSERT INTO af_object VALUES ('--Select--', '--Select an owner--'), ('Org: ', 'Organization'), ('Person: ', 'Person');
