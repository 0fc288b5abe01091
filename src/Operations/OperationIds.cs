/*
 * String ids naming each API operation, grouped by area from project lifecycle through
 * authorization and confirmations. Every value is its constant's name split at capital letters,
 * lowercased and joined with underscores, so ProjectGetCurrent becomes "project_get_current".
 * Because these are const, their values are copied into calling assemblies at compile time, so
 * changing a value requires rebuilding every assembly that uses it. The compiler does not reject
 * two constants with the same value, so each new id has to be checked against the existing ones by
 * hand.
 */
namespace CyneRex.PublicApi.Contracts.Operations;

public static class OperationIds
{
    public const string Ping = "ping";
    public const string ProductVersion = "product_version";

    /// <summary>
    /// Ids put the object first and the verb last, as in project_open; the same object-then-verb
    /// order runs through the rest of the class.
    /// </summary>
    public const string ProjectGetCurrent = "project_get_current";
    public const string ProjectCreate = "project_create";
    public const string ProjectOpen = "project_open";
    public const string ProjectSave = "project_save";
    public const string ProjectClose = "project_close";
    public const string ProjectStart = "project_start";
    public const string ProjectStop = "project_stop";

    /// <summary>
    /// Catalog ids carry the actions_catalog prefix, which keeps them apart from the single-action
    /// ids below that start with action_.
    /// </summary>
    public const string ActionsCatalogList = "actions_catalog_list";
    public const string ActionsCatalogSearch = "actions_catalog_search";
    public const string ActionsCatalogSchema = "actions_catalog_schema";

    /// <summary>
    /// Singular and plural prefixes differ, as in action_ versus actions_move, so a client must
    /// send the exact string.
    /// </summary>
    public const string ProjectStructureGet = "project_structure_get";
    public const string DiagramImageGet = "diagram_image_get";
    public const string ActionGet = "action_get";
    public const string ActionAdd = "action_add";
    public const string ActionUpdate = "action_update";
    public const string ActionRename = "action_rename";
    public const string ActionDelete = "action_delete";
    public const string ActionsMove = "actions_move";
    public const string GroupRename = "group_rename";
    public const string ActionLinksSet = "action_links_set";
    public const string ActionPropertiesSet = "action_properties_set";

    /// <summary>
    /// Layout and cursor ids come in get/set pairs, except group_position_set and group_copy, which
    /// have no get counterpart.
    /// </summary>
    public const string LayoutGet = "layout_get";
    public const string GroupPositionSet = "group_position_set";
    public const string LayoutSet = "layout_set";
    public const string GroupCopy = "group_copy";
    public const string CursorGet = "cursor_get";
    public const string CursorSet = "cursor_set";

    /// <summary>
    /// action_execute_status begins with the whole of action_execute; exact-match lookups keep the
    /// two apart, but prefix matching would not.
    /// </summary>
    public const string ActionExecute = "action_execute";
    public const string ActionExecuteStatus = "action_execute_status";

    public const string LastErrorGet = "last_error_get";
    public const string LogsGet = "logs_get";

    /// <summary>
    /// Collection ids use a plural noun with list, add, update and delete, while value ids such as
    /// variable_value_get use the singular; lists, tables, Google spreadsheets and input settings
    /// below follow the same plural set.
    /// </summary>
    public const string VariablesList = "variables_list";
    public const string VariablesAdd = "variables_add";
    public const string VariablesUpdate = "variables_update";
    public const string VariablesDelete = "variables_delete";
    public const string VariableValueGet = "variable_value_get";
    public const string VariableValueSet = "variable_value_set";

    /// <summary>
    /// ListsList joins the plural noun "lists" and the verb "list", giving "lists_list".
    /// </summary>
    public const string ListsList = "lists_list";
    public const string ListsAdd = "lists_add";
    public const string ListsUpdate = "lists_update";
    public const string ListsDelete = "lists_delete";
    public const string ListItemsGet = "list_items_get";
    public const string ListItemsAdd = "list_items_add";

    public const string TablesList = "tables_list";
    public const string TablesAdd = "tables_add";
    public const string TablesUpdate = "tables_update";
    public const string TablesDelete = "tables_delete";
    /// <summary>
    /// Columns and rows each have only get and add ids, with no update or delete id for either.
    /// </summary>
    public const string TableColumnsGet = "table_columns_get";
    public const string TableColumnAdd = "table_column_add";
    public const string TableRowsGet = "table_rows_get";
    public const string TableRowAdd = "table_row_add";

    public const string GoogleSpreadsheetsList = "google_spreadsheets_list";
    public const string GoogleSpreadsheetsAdd = "google_spreadsheets_add";
    public const string GoogleSpreadsheetsUpdate = "google_spreadsheets_update";
    public const string GoogleSpreadsheetsDelete = "google_spreadsheets_delete";

    /// <summary>
    /// Input settings add reorder and block_delete to the usual four collection ids.
    /// </summary>
    public const string ProjectInputSettingsList = "project_input_settings_list";
    public const string ProjectInputSettingsAdd = "project_input_settings_add";
    public const string ProjectInputSettingsUpdate = "project_input_settings_update";
    public const string ProjectInputSettingsDelete = "project_input_settings_delete";
    public const string ProjectInputSettingsReorder = "project_input_settings_reorder";
    public const string ProjectInputSettingsBlockDelete = "project_input_settings_block_delete";

    /// <summary>
    /// Get/set pairs for recording, shared code and Gac references; code_api_get has no set
    /// counterpart.
    /// </summary>
    public const string RecordingGet = "recording_get";
    public const string RecordingSet = "recording_set";
    public const string CodeApiGet = "code_api_get";
    public const string SharedCodeGet = "shared_code_get";
    public const string SharedCodeSet = "shared_code_set";
    public const string GacReferencesGet = "gac_references_get";
    public const string GacReferencesSet = "gac_references_set";

    /// <summary>
    /// Most task settings come as get/set pairs (threads max, tries, execution, scheduler, config);
    /// tries also has add, success and fails each have only clear, and state has only get.
    /// </summary>
    public const string TasksList = "tasks_list";
    public const string TaskGet = "task_get";
    public const string TaskCreate = "task_create";
    public const string TaskDelete = "task_delete";
    public const string TaskStart = "task_start";
    public const string TaskStop = "task_stop";
    public const string TaskInterrupt = "task_interrupt";
    public const string TaskThreadsMaxGet = "task_threads_max_get";
    public const string TaskThreadsMaxSet = "task_threads_max_set";
    public const string TaskTriesGet = "task_tries_get";
    public const string TaskTriesAdd = "task_tries_add";
    public const string TaskTriesSet = "task_tries_set";
    public const string TaskExecutionGet = "task_execution_get";
    public const string TaskExecutionSet = "task_execution_set";
    public const string TaskSchedulerGet = "task_scheduler_get";
    public const string TaskSchedulerSet = "task_scheduler_set";
    public const string TaskSuccessClear = "task_success_clear";
    public const string TaskFailsClear = "task_fails_clear";
    public const string TaskStateGet = "task_state_get";
    public const string TaskConfigGet = "task_config_get";
    public const string TaskConfigSet = "task_config_set";

    /// <summary>
    /// Session ids use sessions_ for the collection and session_ for a single session.
    /// </summary>
    public const string SessionsList = "sessions_list";
    public const string SessionGet = "session_get";
    public const string SessionsEvents = "sessions_events";
    public const string SessionComplete = "session_complete";

    /// <summary>
    /// instances_list is the only plural id here; the rest use the singular instance_ prefix.
    /// </summary>
    public const string InstancesList = "instances_list";
    public const string InstanceCreate = "instance_create";
    public const string InstanceGet = "instance_get";
    public const string InstanceShow = "instance_show";
    public const string InstanceHide = "instance_hide";
    public const string InstanceRelease = "instance_release";

    /// <summary>
    /// Tab ids start with tab or tabs, while the element ids keep their own element_ prefix.
    /// </summary>
    public const string TabsList = "tabs_list";
    public const string TabCreate = "tab_create";
    public const string TabActivate = "tab_activate";
    public const string TabClose = "tab_close";
    public const string TabNavigate = "tab_navigate";
    public const string TabDomGet = "tab_dom_get";
    public const string ElementAttributeGet = "element_attribute_get";
    public const string ElementAttributeSet = "element_attribute_set";
    public const string ElementEvent = "element_event";

    public const string DevicesList = "devices_list";
    public const string DeviceStart = "device_start";
    public const string DeviceGet = "device_get";
    public const string DeviceScreenGet = "device_screen_get";
    public const string DeviceSourceGet = "device_source_get";
    public const string DeviceAppsGet = "device_apps_get";

    public const string AuthKeysCreate = "auth_keys_create";
    public const string AuthKeysList = "auth_keys_list";
    public const string AuthKeysRevoke = "auth_keys_revoke";
    public const string AuthWhoami = "auth_whoami";
    public const string AuditGet = "audit_get";

    /// <summary>
    /// A single-word id with no verb, like ping.
    /// </summary>
    public const string Capabilities = "capabilities";

    /// <summary>
    /// confirmations_list uses the plural prefix; approve and reject use the singular
    /// confirmation_.
    /// </summary>
    public const string ConfirmationsList = "confirmations_list";
    public const string ConfirmationApprove = "confirmation_approve";
    public const string ConfirmationReject = "confirmation_reject";
}
