-- MaxBlox: the tables these pages read and write, in their plainest form.

-- users, their rights and menu clicks
CREATE TABLE sy_usr (af_row_id NVARCHAR(16) PRIMARY KEY, user_id NVARCHAR(50), user_name NVARCHAR(100), user_password NVARCHAR(50), user_theme NVARCHAR(50), custodian_id NVARCHAR(16));
CREATE TABLE sy_usr_rgt (af_row_id NVARCHAR(16) PRIMARY KEY, user_afrowid NVARCHAR(16), object_id NVARCHAR(50), right_id NVARCHAR(50));
CREATE TABLE sy_mnu (af_row_id NVARCHAR(16) PRIMARY KEY, menu_id NVARCHAR(50), menu_name NVARCHAR(100), pageset_id NVARCHAR(50));
CREATE TABLE sy_mnu_log (menu_id NVARCHAR(50), user_afrowid NVARCHAR(16), click_time DATETIME);

-- metadata: objects (tables), page sets, pages, page controls, binds and lists
CREATE TABLE sy_obj (af_row_id NVARCHAR(16) PRIMARY KEY, object_id NVARCHAR(50), object_name NVARCHAR(100), object_table NVARCHAR(50), owner_id NVARCHAR(16));
CREATE TABLE sy_pgs (af_row_id NVARCHAR(16) PRIMARY KEY, pageset_id NVARCHAR(50), pageset_name NVARCHAR(100), pageset_icon NVARCHAR(200), owner_id NVARCHAR(16));
CREATE TABLE sy_pg (af_row_id NVARCHAR(16) PRIMARY KEY, page_id NVARCHAR(50), pageset_id NVARCHAR(50), object_id NVARCHAR(50), page_seq INT);
CREATE TABLE sy_pg_ctr (af_row_id NVARCHAR(16) PRIMARY KEY, page_id NVARCHAR(16), control_id NVARCHAR(50), control_name NVARCHAR(100), control_bind_id NVARCHAR(16), control_required NVARCHAR(5), control_seq INT);
CREATE TABLE sy_bnd (af_row_id NVARCHAR(16) PRIMARY KEY, bind_id NVARCHAR(16), bind_table NVARCHAR(50), bind_value NVARCHAR(50), bind_text NVARCHAR(50));
CREATE TABLE sy_acr_mem (af_row_id NVARCHAR(16) PRIMARY KEY, acr_id NVARCHAR(16), mem_id NVARCHAR(50), mem_name NVARCHAR(100), mem_seq INT, mem_value1 NVARCHAR(50), mem_value3 NVARCHAR(1000), owner_id NVARCHAR(16));

-- the pages' data
CREATE TABLE my_message (af_row_id NVARCHAR(16) PRIMARY KEY, msg_id NVARCHAR(10), msg_title NVARCHAR(200), msg_desc NVARCHAR(4000), msg_language NVARCHAR(20), owner_id NVARCHAR(16));
CREATE TABLE sy_format_masks (af_row_id NVARCHAR(16) PRIMARY KEY, name NVARCHAR(100), type NVARCHAR(20), mask_string NVARCHAR(100), tooltip_message NVARCHAR(200), message_validator_tip NVARCHAR(5), is_valid_empty NVARCHAR(5), empty_value_message NVARCHAR(200), empty_value_blurred_message NVARCHAR(200), maximum_value NVARCHAR(50), maximum_value_message NVARCHAR(200), maximum_value_blurred_message NVARCHAR(200), minimum_value NVARCHAR(50), minimum_value_message NVARCHAR(200), minimum_value_blurred_message NVARCHAR(200), invalid_value_message NVARCHAR(200), invalid_value_blurred_message NVARCHAR(200), clear_mask_blur NVARCHAR(5), prompt_character NVARCHAR(5), validation_expression NVARCHAR(200), owner_id NVARCHAR(16));
CREATE TABLE sy_dmr (af_row_id NVARCHAR(16) PRIMARY KEY, select_table NVARCHAR(16), name NVARCHAR(100), description NVARCHAR(1000), update_grouping NVARCHAR(200), action NVARCHAR(20), owner_id NVARCHAR(16));

-- the DMR wizard's tables
CREATE TABLE DMR_TABLE (TABLE_MASTER_NO INTEGER PRIMARY KEY, TABLE_MASTER_ID NVARCHAR(50), TABLE_ID INT, PRIMARY_KEY NVARCHAR(50), NAME NVARCHAR(100), CATEGORY NVARCHAR(10), DESCRIPTION NVARCHAR(1000), UPDATE_GROUPING NVARCHAR(200), TYPE_OF_ACTION NVARCHAR(10));
CREATE TABLE DMR_CATEGORY (CATEGORY_NO INTEGER PRIMARY KEY, NAME NVARCHAR(50));
CREATE TABLE DMR_TABLE_COLUMN (COLUMN_NO INTEGER PRIMARY KEY, TABLE_MASTER_NO INT, COLUMN_NAME NVARCHAR(50), CATEGORY_NO INT);
CREATE TABLE DMR_OPERATION1 (NULL_STRING NVARCHAR(10), VALUE NVARCHAR(20), SELECT_DISPLAY NVARCHAR(50), SELECT_ORDINAL INT, CATEGORY_NO INT);
CREATE TABLE DMR_OPERATION2 (NULL_STRING NVARCHAR(10), VALUE NVARCHAR(20), SELECT_DISPLAY NVARCHAR(50), SELECT_ORDINAL INT, CATEGORY_NO INT);
CREATE TABLE DMR_OPERATION3 (NULL_STRING NVARCHAR(10), VALUE NVARCHAR(20), SELECT_DISPLAY NVARCHAR(50), SELECT_ORDINAL INT, CATEGORY_NO INT);
CREATE TABLE DMR_OPERATION4 (NULL_STRING NVARCHAR(10), VALUE NVARCHAR(20), SELECT_DISPLAY NVARCHAR(50), SELECT_ORDINAL INT, CATEGORY_NO INT);
CREATE TABLE DMR_PICKLIST_MANUAL ([NO] INT, PICKLIST_NO INT, TABLE_MASTER_NO INT, PRIMARY_KEY_NO NVARCHAR(255));
CREATE TABLE DMR_SELSET_MASTER_TEMP (SELECT_NO INT, SELECT_COLUMN_NAME NVARCHAR(50), CONDITION NVARCHAR(20), VALUE NVARCHAR(200), SEL_OPERATOR NVARCHAR(5), [NO] INT);
CREATE TABLE DMR_SELSET_CONDITIONSET_TEMP ([NO] INT, CONDITION_SET_NO INT);
CREATE TABLE DMR_UPDATE_MASTER_TEMP ([NO] INT, TABLE_MASTER_NO INT);
CREATE TABLE DMR_UPDATESET_MASTER_TEMP (UPDATE_SET_NUMBER INT, TABLE_MASTER_NO INT, CONDITION_NUMBER INT);
CREATE TABLE DMR_UPDATESET_CONDITION_TEMP ([NO] INT, CONDITION_NUMBER INT);
CREATE TABLE DMR_CREATE_MASTER_TEMP ([NO] INT, TABLE_MASTER_NO INT);

-- the RadLayout format masks page's data and the owners it lists
CREATE TABLE af_format_masks (af_row_id INTEGER PRIMARY KEY, format_masks_name NVARCHAR(100), format_masks_type NVARCHAR(20), format_masks_tooltip_message NVARCHAR(200), format_masks_message_validator_tip NVARCHAR(5), format_masks_is_valid_empty NVARCHAR(5), format_masks_empty_value_message NVARCHAR(200), format_masks_empty_value_blurred_message NVARCHAR(200), format_masks_maximum_value NVARCHAR(50), format_masks_maximum_value_message NVARCHAR(200), format_masks_maximum_value_blurred_message NVARCHAR(200), format_masks_minimum_value NVARCHAR(50), format_masks_minimum_value_message NVARCHAR(200), format_masks_minimum_value_blurred_message NVARCHAR(200), format_masks_invalid_value_message NVARCHAR(200), format_masks_invalid_value_blurred_message NVARCHAR(200), format_masks_clear_mask_blur NVARCHAR(5), format_masks_validation_expression NVARCHAR(200), owner_id NVARCHAR(20));
CREATE TABLE af_app (af_app_id NVARCHAR(20), af_apache_path NVARCHAR(200));
CREATE TABLE af_organization (af_organization_id NVARCHAR(20));
CREATE TABLE af_user (af_user_id NVARCHAR(20));
CREATE TABLE af_region (af_region_id NVARCHAR(20));
CREATE TABLE af_area (af_area_id NVARCHAR(20));
CREATE TABLE af_app_rule (af_app_rule_id NVARCHAR(20));
CREATE TABLE af_app_page (af_app_page_id NVARCHAR(20));
CREATE TABLE af_object (af_object_class_name NVARCHAR(50), obj_label NVARCHAR(100));
