/*
 * Holds the REST API's operation table as static data: each entry pairs an operation id with its
 * domain, HTTP verb, route template, risk tier, required scope and description, plus optional
 * extra error responses and query parameters. Field initializers build the shared query-parameter
 * lists and the single error-response objects. The static constructor then groups those objects
 * into reusable lists, and only after that builds All, because the entries capture those lists by
 * reference. Op fills the OperationDescriptor constructor with defaults, so each entry names only
 * what differs. Find and ForDomain are the read paths; both scan All in its declared order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyneRex.PublicApi.Contracts.Authorization;
using CyneRex.PublicApi.Contracts.Common;

namespace CyneRex.PublicApi.Contracts.Operations {
    /// <summary>
    /// Каталог всех REST-операций. Это <i>контрактные данные</i> (имена, маршруты, тиры, области) —
    /// никакой бизнес-логики; поведение реализуют модули.
    /// </summary>
    public static class OperationCatalog {
        // Общий QueryParameter[] для каждой страничной GET-операции.
        private static readonly IReadOnlyList<QueryParameter> PagingQuery = new[] {
            new QueryParameter("skip", "integer", "Paging offset: number of items to skip. Default 0."),
            new QueryParameter("take", "integer", "Maximum number of items to return. Default 100 when omitted or non-positive."),
        };

        // Общий QueryParameter[] для GET /projects/current/logs.
        private static readonly IReadOnlyList<QueryParameter> LogsQuery = new[] {
            new QueryParameter("skip", "integer", "Paging offset: number of matching log entries to skip. Default 0."),
            new QueryParameter("take", "integer", "Maximum number of entries to return. Default 100 when omitted or non-positive."),
            new QueryParameter("logLevel", "string", "Severity filter: level names (Info, Warning, Error — comma-separated to combine) or their flag sum (Info=1, Warning=2, Error=4). Omitted = all levels."),
        };

        // Scopes a group's nodes/edges to one subtree (query).
        private static readonly IReadOnlyList<QueryParameter> StructureQuery = new[] {
            new QueryParameter("groupId", "string", "Scope the returned nodes/edges to this single group (case-insensitive id). Omitted = the whole graph."),
        };
        // '/diagram' renders one PNG of the schema; mode/maxWidth/maxHeight/scale shape its size.
        private static readonly IReadOnlyList<QueryParameter> DiagramQuery = new[] {
            new QueryParameter("mode", "string", "Which part of the schema to draw: Full (every cube, group and static block, scaled to fit; the default) or Visible (only what the schema window is showing right now, at its zoom)."),
            new QueryParameter("maxWidth", "integer", "Largest image width in pixels; 0 or omitted = no width-specific limit. Values above "
                + "4000 are clamped. Cannot be combined with scale."),
            new QueryParameter("maxHeight", "integer", "Largest image height in pixels; 0 or omitted = no height-specific limit. Values above "
                + "4000 are clamped. Cannot be combined with scale."),
            new QueryParameter("scale", "string", "Pixels per schema unit as a decimal with '.' as the separator "
                + "(1 = the schema window at 100% zoom); 0 or omitted = chosen automatically. Cannot be combined with "
                + "maxWidth/maxHeight (400)."),
        };

        // Параметры запроса для GET /actions/catalog/search.
        private static readonly IReadOnlyList<QueryParameter> CatalogSearchQuery = new[] {
            new QueryParameter("query", "string", "Free-text search over action names, descriptions and tags."),
            new QueryParameter("type", "string", "Restrict the search to one action type (catalog category tag, e.g. WebBrowser)."),
            new QueryParameter("maxResults", "integer", "Maximum number of hits. Default 10."),
        };

        // Параметры запроса для GET /code-api.
        private static readonly IReadOnlyList<QueryParameter> CodeApiQuery = new[] {
            new QueryParameter("typeName", "string", "Fully-qualified or short name of one type to describe in full; omitted = the summary index of all types."),
        };

        /// <summary>
        /// Generic 404 shared by the task, instance, tab, element, Android device and API-key
        /// routes. The static constructor wraps it into NotFoundOnly and the other NotFound lists.
        /// It carries the same code string, not_found, as PmNotFound, so the code alone does not
        /// show which family of routes a 404 came from; only the description differs.
        /// </summary>
        private static readonly AdditionalResponse NotFound = new AdditionalResponse(
            ApiStatus.NotFound, "not_found",
            "The referenced resource (task/instance/tab/element/key) does not exist.");

        /// <summary>
        /// 404 for the sessions routes when the id names no open WaitForUserAction window. It uses
        /// its own code, session_not_found, rather than not_found. session_get reaches it through
        /// SessionNotFoundOnly, and session_complete through SessionNotFoundAndConflict.
        /// </summary>
        private static readonly AdditionalResponse SessionNotFound = new AdditionalResponse(
            ApiStatus.NotFound, "session_not_found",
            "No open WaitForUserAction window with this id.");

        /// <summary>
        /// 409 paired with SessionNotFound in SessionNotFoundAndConflict. According to the two
        /// descriptions, an id that names no open window gets the 404, while a window that is no
        /// longer open gets this conflict. session_complete is the only entry that lists it.
        /// </summary>
        private static readonly AdditionalResponse NoActiveInteraction = new AdditionalResponse(
            ApiStatus.Conflict, "no_active_interaction",
            "The WaitForUserAction window with this id is no longer open.");

        /// <summary>
        /// 409 listed only for tab_dom_get, next to NotFound, for when the DOM text cannot be read
        /// at that moment. The description gives page navigation as one example.
        /// </summary>
        private static readonly AdditionalResponse DomUnavailable = new AdditionalResponse(
            ApiStatus.Conflict, "dom_unavailable",
            "DOM text could not be retrieved right now (e.g. the page is navigating).");

        /// <summary>
        /// 409 listed only for instance_release, through NotFoundAndInstanceBusy. It covers an
        /// instance that a running task's worker thread still owns.
        /// </summary>
        private static readonly AdditionalResponse InstanceBusy = new AdditionalResponse(
            ApiStatus.Conflict, "instance_busy",
            "The instance is owned by a running task's worker thread and cannot be released.");

        /// <summary>
        /// 409 listed only for task_delete, through NotFoundAndSchedulerOwned. It covers a task
        /// that a scheduler job owns.
        /// </summary>
        private static readonly AdditionalResponse TaskSchedulerOwned = new AdditionalResponse(
            ApiStatus.Conflict, "task_scheduler_owned",
            "The task is owned by a scheduler job and cannot be deleted directly.");

        /// <summary>
        /// 409 listed only for instance_show, through NotFoundAndViewProtected. That entry's own
        /// description also names the 409 for a protected view.
        /// </summary>
        private static readonly AdditionalResponse InstanceViewProtected = new AdditionalResponse(
            ApiStatus.Conflict, "instance_view_protected",
            "The browser's view is protected and no WaitForUserAction window is open.");

        // Готовые "responses" блоки для типового набора ошибок — чтобы не повторять объекты литералов в каждой
        // записи Op. Статически конструятся один раз на тип (статический конструктор ниже).
        private static readonly IReadOnlyList<AdditionalResponse> NotFoundOnly;
        /// <summary>
        /// Used by task_delete: the 404 first, then the scheduler-owned 409. The array order set in
        /// the static constructor is the order the descriptor receives.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> NotFoundAndSchedulerOwned;
        /// <summary>
        /// Used by session_get, the one entry whose only listed extra error is session_not_found.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> SessionNotFoundOnly;
        /// <summary>
        /// Used by session_complete: an unknown id gives the 404 and a closed window gives the 409.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> SessionNotFoundAndConflict;
        /// <summary>
        /// Used by tab_dom_get, so a missing instance or tab and an unreadable DOM are both listed
        /// for that route.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> NotFoundAndDomUnavailable;
        /// <summary>
        /// Used by instance_release, whose success status is NoContent rather than the default Ok.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> NotFoundAndInstanceBusy;
        /// <summary>
        /// Used by instance_show, pairing the 404 with the protected-view 409.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> NotFoundAndViewProtected;

        // Блоки ошибок для операций Project Maker.
        private static readonly AdditionalResponse PmNotFound = new AdditionalResponse(
            ApiStatus.NotFound, "not_found",
            "The referenced project/action/variable/list/table/spreadsheet does not exist (RESULT_NOT_FOUND).");

        /// <summary>
        /// 409 with code failed_precondition for a project whose state forbids the call. It appears
        /// only in PmCurrentSaveErrors. PmGroupsOverlap carries the same status and code, but no
        /// list built in the static constructor contains both, so within one operation this code
        /// has a single meaning.
        /// </summary>
        private static readonly AdditionalResponse PmFailedPrecondition = new AdditionalResponse(
            ApiStatus.Conflict, "failed_precondition",
            "The project is not in a state that allows this operation (RESULT_FAILED_PRECONDITION).");

        /// <summary>
        /// 409 project_not_open. Every Project Maker list whose name contains Current starts with
        /// it. PmNotFoundOnly is the one Project Maker list without it, and that list is taken only
        /// by routes outside /projects/current.
        /// </summary>
        private static readonly AdditionalResponse PmProjectNotOpen = new AdditionalResponse(
            ApiStatus.Conflict, "project_not_open",
            "No project is open in the editor — open or create one first (RESULT_PROJECT_NOT_OPEN).");

        /// <summary>
        /// Only the project 404, with no project-not-open conflict. It is taken by project_open,
        /// actions_catalog_schema and code_api_get, whose routes lie outside /projects/current.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> PmNotFoundOnly;
        /// <summary>
        /// Only the project-not-open conflict. It is taken by project_stop, action_execute_status,
        /// logs_get, the input-settings block delete, the recording entries, the shared-code
        /// entries and the GAC reference entries.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> PmCurrentOnly;
        /// <summary>
        /// The most common pair: no open project first, then a missing referenced item.
        /// project_get_current and most entries under /projects/current take it.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> PmCurrentNotFound;
        /// <summary>
        /// Adds the failed-precondition 409 to PmCurrentNotFound. It is taken by project_save,
        /// project_close, action_properties_set and the input-settings add, update, delete and
        /// reorder entries.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> PmCurrentSaveErrors;

        // Ошибки операций, двигающих группы: коллизия координат с другой группой.
        private static readonly AdditionalResponse PmGroupsOverlap = new AdditionalResponse(
            ApiStatus.Conflict, "failed_precondition",
            "The requested position overlaps another group; the response lists the conflicting groups "
                + "(RESULT_FAILED_PRECONDITION).");

        /// <summary>
        /// Built from PmProjectNotOpen, PmNotFound and PmGroupsOverlap. It is taken by
        /// group_position_set, layout_set and group_copy, the entries that place an existing group
        /// at new coordinates.
        /// </summary>
        private static readonly IReadOnlyList<AdditionalResponse> PmCurrentNotFoundAndOverlap;

        // Ошибки добавления действия: нет открытого проекта или новая группа задевает существующую.
        private static readonly IReadOnlyList<AdditionalResponse> PmCurrentActionAddErrors;

        /// <summary>
        /// Factory for one catalog entry. The optional parameters carry the usual defaults:
        /// implemented, not deprecated, no sunset date, ApiStatus.Ok on success, and null for extra
        /// responses and query parameters. An entry in All therefore names only what differs,
        /// through named arguments such as successStatusCode: ApiStatus.NoContent or implemented:
        /// false. A null requiredScope is passed through as it is; ping, auth_whoami, capabilities
        /// and the three confirmation entries use it.
        /// </summary>
        private static OperationDescriptor Op(
            string operationId, ApiDomain domain, HttpVerb method, string path, RiskTier tier, string? requiredScope,
            string description, bool implemented = true, bool isDeprecated = false,
            DateTimeOffset? sunsetDate = null,
            int successStatusCode = ApiStatus.Ok,
            IReadOnlyList<AdditionalResponse>? additionalResponses = null,
            IReadOnlyList<QueryParameter>? query = null) {
            // Arguments reach OperationDescriptor positionally, in the same order as this method's
            // parameters, so adding or reordering a parameter means keeping both lists in step. No
            // entry in All sets isDeprecated or sunsetDate, so every descriptor here gets false
            // and null for them.
            return new OperationDescriptor(operationId, domain, method, path, tier, requiredScope,
                description, implemented, isDeprecated, sunsetDate, successStatusCode, additionalResponses, query);
        }

        /// <summary>
        /// Shorthand for a QueryParameter, taking name, type and description in constructor order.
        /// The type is a plain string, such as integer or string, as in the shared lists above.
        /// </summary>
        private static QueryParameter Q(string name, string type, string description) {
            return new QueryParameter(name, type, description);
        }

        /// <summary>Операция с данным идентификатором или null.</summary>
        public static OperationDescriptor? Find(string operationId) {
            // Linear search over All with ordinal, case-sensitive string equality, so "ping"
            // matches and "Ping" does not. The first entry with that id wins. An unknown id
            // returns null, and so does a null id, since every id in All is a non-null literal.
            return All.FirstOrDefault(op => op.OperationId == operationId);
        }

        /// <summary>Операции одного домена, в порядке каталога.</summary>
        public static IEnumerable<OperationDescriptor> ForDomain(ApiDomain domain) {
            // Where is lazy: nothing is filtered until the result is enumerated, and each
            // enumeration rescans All in declared order. The filter reads each entry's Domain
            // value. For example, ping and the project routes carry ApiDomain.ProjectMaker, while
            // the instance, tab and element entries carry ApiDomain.Instance, apart from the
            // ZenvalorPoster task and session entries.
            return All.Where(op => op.Domain == domain);
        }

        /// <summary>Все операции, в порядке документа. Поштучные аксессоры не нужны — пользуйтесь Find
        /// или ForDomain.</summary>
        public static readonly IReadOnlyList<OperationDescriptor> All;

        /// <summary>
        /// Runs once, before first use of the class. C# runs every static field initializer, in
        /// textual order, before this body, so NotFound, PmNotFound, PmGroupsOverlap and the query
        /// lists already hold values here. The grouped lists must be assigned before All, because
        /// each Op call reads their current value. Building All first would store null
        /// additionalResponses in every entry that names a list.
        /// </summary>
        static OperationCatalog() {
            // Each grouped list is a new array whose element order is the order reported for the
            // operation. One array instance is shared by every entry that names it.
            NotFoundOnly = new[] { NotFound };
            // Two statuses in one list: 404 not_found and 409 task_scheduler_owned, both for
            // task_delete.
            NotFoundAndSchedulerOwned = new[] { NotFound, TaskSchedulerOwned };
            SessionNotFoundOnly = new[] { SessionNotFound };
            // The only list here mixing the session 404 with a 409, for session_complete.
            SessionNotFoundAndConflict = new[] { SessionNotFound, NoActiveInteraction };
            NotFoundAndDomUnavailable = new[] { NotFound, DomUnavailable };
            NotFoundAndInstanceBusy = new[] { NotFound, InstanceBusy };
            NotFoundAndViewProtected = new[] { NotFound, InstanceViewProtected };

            // The Project Maker lists follow one pattern: the project-not-open conflict comes
            // first in each list that has it, then the 404 if present, then any 409 specific to
            // the operation.
            PmNotFoundOnly = new[] { PmNotFound };
            PmCurrentOnly = new[] { PmProjectNotOpen };
            PmCurrentNotFound = new[] { PmProjectNotOpen, PmNotFound };
            // Three entries with two statuses: 409 project_not_open, 404 not_found and 409
            // failed_precondition. Two of them share status 409 and differ only by code.
            PmCurrentSaveErrors = new[] { PmProjectNotOpen, PmNotFound, PmFailedPrecondition };
            // Same shape as PmCurrentSaveErrors, but the last 409 is the overlap entry. Both the
            // overlap entry and PmFailedPrecondition carry code failed_precondition, and their
            // descriptions tell them apart.
            PmCurrentNotFoundAndOverlap = new[] { PmProjectNotOpen, PmNotFound, PmGroupsOverlap };
            // No 404 here. action_add's route, /projects/current/actions, has no path ids, so only
            // a missing project and a new group overlapping an existing one are listed.
            PmCurrentActionAddErrors = new[] { PmProjectNotOpen, PmGroupsOverlap };

            // This array order is the catalog order that Find scans and ForDomain yields. Tier and
            // scope are set independently: audit_get is T0 yet needs admin, while auth_keys_list
            // is T3 with the same scope. Entries that run project code (project_start,
            // action_execute, task_create, task_start) are T3, as are shared_code_set and the
            // key-issuing and revoking routes. task_tries_add, task_tries_set and
            // task_execution_set are T1; their descriptions say that starting a task through them
            // is gated like task_start. The three confirmation entries carry implemented: false.
            All = new[] {
            // Global.
            Op("ping", ApiDomain.ProjectMaker, HttpVerb.Get, "/ping", RiskTier.T0, null,
               "Liveness check of the integration"),
            Op("product_version", ApiDomain.ProjectMaker, HttpVerb.Get, "/product/version", RiskTier.T0,
               "project:read", "Product name and version"),
            Op("project_get_current", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current", RiskTier.T0,
               "project:read", "Info about the open project", additionalResponses: PmCurrentNotFound),
            Op("project_create", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects", RiskTier.T1,
               "project:edit", "Create a new project"),
            Op("project_open", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/open", RiskTier.T1,
               "project:edit", "Open a project by path", additionalResponses: PmNotFoundOnly),
            Op("project_save", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/save", RiskTier.T1,
               "project:edit", "Save the open project", additionalResponses: PmCurrentSaveErrors),
            Op("project_close", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/close", RiskTier.T1,
               "project:edit", "Close the open project", additionalResponses: PmCurrentSaveErrors),
            Op("project_start", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/start", RiskTier.T3,
               "project:run", "Run the open project — executes project code incl. OwnCode (RCE class)",
               additionalResponses: PmCurrentNotFound),
            Op("project_stop", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/stop", RiskTier.T2,
               "project:run", "Stop the running project", additionalResponses: PmCurrentOnly),

            // Actions.
            Op("actions_catalog_list", ApiDomain.ProjectMaker, HttpVerb.Get, "/actions/catalog", RiskTier.T0,
               "project:read", "Catalog of action types"),
            Op("actions_catalog_search", ApiDomain.ProjectMaker, HttpVerb.Get, "/actions/catalog/search", RiskTier.T0,
               "project:read", "Search actions (query/category/maxResults)", query: CatalogSearchQuery),
            Op("actions_catalog_schema", ApiDomain.ProjectMaker, HttpVerb.Get, "/actions/catalog/{type}/{action}/schema",
               RiskTier.T0, "project:read", "Parameter/result schema of a variant",
               additionalResponses: PmNotFoundOnly),
            Op("project_structure_get", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/structure", RiskTier.T0, "project:read", "List actions (without parameters)",
               additionalResponses: PmCurrentNotFound, query: StructureQuery),
            Op("diagram_image_get", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/diagram", RiskTier.T0, "project:read",
               "PNG of the schema (mode=Full|Visible, maxWidth/maxHeight/scale)",
               additionalResponses: PmCurrentNotFound, query: DiagramQuery),
            Op("action_get", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/actions/{groupId}/{actionId}",
               RiskTier.T0, "project:read", "Action details (params/results/finder/links)",
               additionalResponses: PmCurrentNotFound),
            Op("action_add", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/actions",
               RiskTier.T1, "project:edit", "Add an action (OwnCode/CSharp category requires code:author, T3)",
               additionalResponses: PmCurrentActionAddErrors),
            Op("action_update", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/actions/{groupId}/{actionId}",
               RiskTier.T1, "project:edit", "Update an action", additionalResponses: PmCurrentNotFound),
            Op("action_rename", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/actions/{groupId}/{actionId}/name", RiskTier.T1, "project:edit",
               "Set an action's display name on the schema (empty string clears it)",
               additionalResponses: PmCurrentNotFound),
            Op("action_delete", ApiDomain.ProjectMaker, HttpVerb.Delete,
               "/projects/current/actions/{groupId}/{actionId}",
               RiskTier.T1, "project:edit", "Delete an action", additionalResponses: PmCurrentNotFound),
            Op("actions_move", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/actions/move",
               RiskTier.T1, "project:edit", "Move actions into a group", additionalResponses: PmCurrentNotFound),
            Op("group_rename", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/groups/{groupId}/name", RiskTier.T1, "project:edit",
               "Set a group's caption above its frame (empty string clears it)",
               additionalResponses: PmCurrentNotFound),
            Op("action_links_set", ApiDomain.ProjectMaker, HttpVerb.Post,
               "/projects/current/actions/links", RiskTier.T1, "project:edit",
               "Set OnSuccess/OnError links (batch)", additionalResponses: PmCurrentNotFound),
            Op("action_properties_set", ApiDomain.ProjectMaker, HttpVerb.Patch,
               "/projects/current/actions/{groupId}/{actionId}/properties", RiskTier.T1, "project:edit",
               "Set the cube's user flags: disabled/breakpoint/optional/comment (partial: a null field is left as it is)",
               additionalResponses: PmCurrentSaveErrors),
            Op("layout_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/layout",
               RiskTier.T0, "project:read", "Frame of every group on the schema (x/y/width/height)",
               additionalResponses: PmCurrentNotFound),
            Op("group_position_set", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/groups/{groupId}/position", RiskTier.T1, "project:edit",
               "Move one group; its actions and lines follow",
               additionalResponses: PmCurrentNotFoundAndOverlap),
            Op("layout_set", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/layout",
               RiskTier.T1, "project:edit", "Move several groups at once (one redraw, one undo step)",
               additionalResponses: PmCurrentNotFoundAndOverlap),
            Op("group_copy", ApiDomain.ProjectMaker, HttpVerb.Post,
               "/projects/current/groups/{groupId}/copy", RiskTier.T1, "project:edit",
               "Copy a group inside the open project, optionally at given coordinates",
               additionalResponses: PmCurrentNotFoundAndOverlap),
            Op("cursor_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/cursor",
               RiskTier.T0, "project:read", "Cursor position", additionalResponses: PmCurrentNotFound),
            Op("cursor_set", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/cursor",
               RiskTier.T1, "project:edit", "Set the cursor", additionalResponses: PmCurrentNotFound),
            Op("action_execute", ApiDomain.ProjectMaker, HttpVerb.Post,
               "/projects/current/actions/{groupId}/{actionId}/execute", RiskTier.T3, "project:run",
               "Execute a single action — RCE class", additionalResponses: PmCurrentNotFound),
            Op("action_execute_status", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/actions/{groupId}/{actionId}/execute/status", RiskTier.T0, "project:read",
               "Execution status of an action", additionalResponses: PmCurrentOnly),
            Op("last_error_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/last-error",
               RiskTier.T0, "project:read", "Last execution error", additionalResponses: PmCurrentNotFound),
            Op("logs_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/logs",
               RiskTier.T0, "project:read", "Execution logs (filter by level)",
               additionalResponses: PmCurrentOnly, query: LogsQuery),

            // Variables.
            Op("variables_list", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/variables",
               RiskTier.T0, "project:read", "List variables", additionalResponses: PmCurrentNotFound),
            Op("variables_add", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/variables",
               RiskTier.T1, "project:edit", "Add variables (batch)", additionalResponses: PmCurrentNotFound),
            Op("variables_update", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/variables",
               RiskTier.T1, "project:edit", "Update variables (batch; rename via newName)",
               additionalResponses: PmCurrentNotFound),
            Op("variables_delete", ApiDomain.ProjectMaker, HttpVerb.Delete, "/projects/current/variables",
               RiskTier.T1, "project:edit", "Delete variables by name", additionalResponses: PmCurrentNotFound),
            Op("variable_value_get", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/variables/{name}/value", RiskTier.T0, "project:read", "Runtime + default value",
               additionalResponses: PmCurrentNotFound),
            Op("variable_value_set", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/variables/{name}/value", RiskTier.T1, "project:edit", "Set runtime value",
               additionalResponses: PmCurrentNotFound),

            // Lists.
            Op("lists_list", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/lists",
               RiskTier.T0, "project:read", "List the project's Lists", additionalResponses: PmCurrentNotFound),
            Op("lists_add", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/lists",
               RiskTier.T1, "project:edit", "Add lists (batch)", additionalResponses: PmCurrentNotFound),
            Op("lists_update", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/lists",
               RiskTier.T1, "project:edit", "Update lists (batch; rename via newName)",
               additionalResponses: PmCurrentNotFound),
            Op("lists_delete", ApiDomain.ProjectMaker, HttpVerb.Delete, "/projects/current/lists",
               RiskTier.T1, "project:edit", "Delete lists by name", additionalResponses: PmCurrentNotFound),
            Op("list_items_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/lists/{name}/items",
               RiskTier.T0, "project:read", "Runtime list items (skip/take)",
               additionalResponses: PmCurrentNotFound, query: PagingQuery),
            Op("list_items_add", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/lists/{name}/items",
               RiskTier.T1, "project:edit", "Add list items", additionalResponses: PmCurrentNotFound),

            // Tables.
            Op("tables_list", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/tables",
               RiskTier.T0, "project:read", "List tables", additionalResponses: PmCurrentNotFound),
            Op("tables_add", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/tables",
               RiskTier.T1, "project:edit", "Add tables (batch)", additionalResponses: PmCurrentNotFound),
            Op("tables_update", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/tables",
               RiskTier.T1, "project:edit", "Update tables (batch; rename via newName)",
               additionalResponses: PmCurrentNotFound),
            Op("tables_delete", ApiDomain.ProjectMaker, HttpVerb.Delete, "/projects/current/tables",
               RiskTier.T1, "project:edit", "Delete tables by name", additionalResponses: PmCurrentNotFound),
            Op("table_columns_get", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/tables/{name}/columns", RiskTier.T0, "project:read", "Table columns",
               additionalResponses: PmCurrentNotFound),
            Op("table_column_add", ApiDomain.ProjectMaker, HttpVerb.Post,
               "/projects/current/tables/{name}/columns", RiskTier.T1, "project:edit",
               "Add a column (optional header)", additionalResponses: PmCurrentNotFound),
            Op("table_rows_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/tables/{name}/rows",
               RiskTier.T0, "project:read", "Table rows (skip/take)",
               additionalResponses: PmCurrentNotFound, query: PagingQuery),
            Op("table_row_add", ApiDomain.ProjectMaker, HttpVerb.Post, "/projects/current/tables/{name}/rows",
               RiskTier.T1, "project:edit", "Add a row", additionalResponses: PmCurrentNotFound),

            // Spreadsheets.
            Op("google_spreadsheets_list", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/google-spreadsheets", RiskTier.T0, "project:read", "List Google Spreadsheets",
               additionalResponses: PmCurrentNotFound),
            Op("google_spreadsheets_add", ApiDomain.ProjectMaker, HttpVerb.Post,
               "/projects/current/google-spreadsheets", RiskTier.T1, "project:edit",
               "Add Google Spreadsheets (batch)", additionalResponses: PmCurrentNotFound),
            Op("google_spreadsheets_update", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/google-spreadsheets", RiskTier.T1, "project:edit",
               "Update Google Spreadsheets (batch)", additionalResponses: PmCurrentNotFound),
            Op("google_spreadsheets_delete", ApiDomain.ProjectMaker, HttpVerb.Delete,
               "/projects/current/google-spreadsheets", RiskTier.T1, "project:edit",
               "Delete Google Spreadsheets by name", additionalResponses: PmCurrentNotFound),

            // Input settings.
            Op("project_input_settings_list", ApiDomain.ProjectMaker, HttpVerb.Get,
               "/projects/current/input-settings", RiskTier.T0, "project:read",
               "List input settings (values of a list type come back both raw and parsed)",
               additionalResponses: PmCurrentNotFound),
            Op("project_input_settings_add", ApiDomain.ProjectMaker, HttpVerb.Post,
               "/projects/current/input-settings", RiskTier.T1, "project:edit", "Add input settings (batch)",
               additionalResponses: PmCurrentSaveErrors),
            Op("project_input_settings_update", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/input-settings", RiskTier.T1, "project:edit",
               "Update input settings (batch; rename via newName)", additionalResponses: PmCurrentSaveErrors),
            Op("project_input_settings_delete", ApiDomain.ProjectMaker, HttpVerb.Delete,
               "/projects/current/input-settings", RiskTier.T1, "project:edit", "Delete input settings by name",
               additionalResponses: PmCurrentSaveErrors),
            Op("project_input_settings_reorder", ApiDomain.ProjectMaker, HttpVerb.Put,
               "/projects/current/input-settings/order", RiskTier.T1, "project:edit",
               "Reorder input settings by listing every name", additionalResponses: PmCurrentSaveErrors),
            Op("project_input_settings_block_delete", ApiDomain.ProjectMaker, HttpVerb.Delete,
               "/projects/current/input-settings/block", RiskTier.T1, "project:edit",
               "Delete the entire input settings block (idempotent; removed:false when there is no block to delete)",
               additionalResponses: PmCurrentOnly),

            // Recording.
            Op("recording_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/recording",
               RiskTier.T0, "project:read", "Recorder state", additionalResponses: PmCurrentOnly),
            Op("recording_set", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/recording",
               RiskTier.T2, "project:record", "Toggle action recording", additionalResponses: PmCurrentOnly),

            // Code.
            Op("code_api_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/code-api", RiskTier.T0, "code:read",
               "C# API surface for OwnCode (optional ?typeName=)", additionalResponses: PmNotFoundOnly,
               query: CodeApiQuery),
            Op("shared_code_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/shared-code",
               RiskTier.T0, "code:read",
               "Using directives, common code, load-from-file mode and path", additionalResponses: PmCurrentOnly),
            Op("shared_code_set", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/shared-code",
               RiskTier.T3, "code:author", "Change the shared code (partial: a null field is left as it is)",
               additionalResponses: PmCurrentOnly),
            Op("gac_references_get", ApiDomain.ProjectMaker, HttpVerb.Get, "/projects/current/gac-references",
               RiskTier.T0, "project:read", "The project's GAC assembly references",
               additionalResponses: PmCurrentOnly),
            Op("gac_references_set", ApiDomain.ProjectMaker, HttpVerb.Put, "/projects/current/gac-references",
               RiskTier.T1, "project:edit", "Replace the whole GAC reference list",
               additionalResponses: PmCurrentOnly),

            // ---- ZenvalorPoster ---- tasks.
            Op("tasks_list", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks", RiskTier.T0, "task:read", "List tasks"),
            Op("task_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}", RiskTier.T0, "task:read", "Task info",
               additionalResponses: NotFoundOnly),
            Op("task_create", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks", RiskTier.T3, "task:edit",
               "Add a task — imports a project whose code (incl. OwnCode) runs on start (RCE class)"),
            Op("task_delete", ApiDomain.ZenvalorPoster, HttpVerb.Delete, "/tasks/{id}", RiskTier.T1, "task:edit",
               "Remove a task (interrupts running threads first)", successStatusCode: ApiStatus.NoContent,
               additionalResponses: NotFoundAndSchedulerOwned),
            Op("task_start", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks/{id}/start", RiskTier.T3, "task:control",
               "Start a task — executes project code incl. OwnCode (RCE class)", additionalResponses: NotFoundOnly),
            Op("task_stop", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks/{id}/stop", RiskTier.T2, "task:control",
               "Stop a task", additionalResponses: NotFoundOnly),
            Op("task_interrupt", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks/{id}/interrupt", RiskTier.T2,
               "task:control", "Interrupt a task", additionalResponses: NotFoundOnly),
            Op("task_threads_max_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}/threads/max", RiskTier.T0,
               "task:read", "Thread limit (LimitOfThreads)", additionalResponses: NotFoundOnly),
            Op("task_threads_max_set", ApiDomain.ZenvalorPoster, HttpVerb.Put, "/tasks/{id}/threads/max", RiskTier.T1,
               "task:edit", "Set the thread limit", additionalResponses: NotFoundOnly),
            Op("task_tries_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}/tries", RiskTier.T0, "task:read",
               "Queued tries (NumberOfTries); -1 means the task runs forever", additionalResponses: NotFoundOnly),
            Op("task_tries_add", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks/{id}/tries/add", RiskTier.T1,
               "task:edit", "Add tries, or -1 to run forever — starts a ready task (gated like task_start when it would start)",
               additionalResponses: NotFoundOnly),
            Op("task_tries_set", ApiDomain.ZenvalorPoster, HttpVerb.Put, "/tasks/{id}/tries", RiskTier.T1, "task:edit",
               "Set tries, or -1 to run forever — starts a ready task (gated like task_start when it would start)",
               additionalResponses: NotFoundOnly),
            Op("task_execution_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}/settings/execution",
               RiskTier.T0, "task:read", "Execution settings", additionalResponses: NotFoundOnly),
            Op("task_execution_set", ApiDomain.ZenvalorPoster, HttpVerb.Put, "/tasks/{id}/settings/execution",
               RiskTier.T1, "task:edit",
               "Update execution settings (merge semantics; may start a ready task — gated like task_start)",
               additionalResponses: NotFoundOnly),
            Op("task_scheduler_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}/settings/scheduler",
               RiskTier.T0, "task:read", "Scheduler settings", additionalResponses: NotFoundOnly),
            Op("task_scheduler_set", ApiDomain.ZenvalorPoster, HttpVerb.Put, "/tasks/{id}/settings/scheduler",
               RiskTier.T1, "task:edit",
               "Update scheduler settings (activation gated like task_start)", additionalResponses: NotFoundOnly),
            Op("task_success_clear", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks/{id}/success/clear",
               RiskTier.T1, "task:edit", "Reset success counter", additionalResponses: NotFoundOnly),
            Op("task_fails_clear", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/tasks/{id}/fails/clear",
               RiskTier.T1, "task:edit", "Reset fail counter", additionalResponses: NotFoundOnly),
            Op("task_state_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}/state", RiskTier.T0, "task:read",
               "Runtime state", additionalResponses: NotFoundOnly),
            Op("task_config_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/tasks/{id}/config", RiskTier.T0, "task:read",
               "User settings (unified: InputSettings and BotUI)", additionalResponses: NotFoundOnly),
            Op("task_config_set", ApiDomain.ZenvalorPoster, HttpVerb.Put, "/tasks/{id}/config", RiskTier.T1, "task:edit",
               "Update user settings (reports applied/skipped names)", additionalResponses: NotFoundOnly),

            // ---- ZenvalorPoster ---- sessions.
            Op("sessions_list", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/sessions",
               RiskTier.T0, "task:read", "Open WaitForUserAction windows"),
            Op("session_get", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/sessions/{id}", RiskTier.T0, "task:read",
               "Window details", additionalResponses: SessionNotFoundOnly),
            Op("sessions_events", ApiDomain.ZenvalorPoster, HttpVerb.Get, "/sessions/events", RiskTier.T0, "task:read",
               "Long-poll: window open/close events (?timeoutSeconds=N)"),
            Op("session_complete", ApiDomain.ZenvalorPoster, HttpVerb.Post, "/sessions/{id}/complete", RiskTier.T2,
               "task:control", "Complete the action, resume thread (success branch)",
               additionalResponses: SessionNotFoundAndConflict),

            // ---- ZenvalorPoster ---- instances.
            Op("instances_list", ApiDomain.Instance, HttpVerb.Get, "/instances", RiskTier.T0, "instance:read",
               "List active instances"),
            Op("instance_create", ApiDomain.Instance, HttpVerb.Post, "/instances", RiskTier.T2, "instance:control",
               "Start/get an instance"),
            Op("instance_get", ApiDomain.Instance, HttpVerb.Get, "/instances/{id}", RiskTier.T0, "instance:read",
               "Instance metadata", additionalResponses: NotFoundOnly),
            Op("instance_show", ApiDomain.Instance, HttpVerb.Post, "/instances/{id}/show", RiskTier.T1,
               "instance:control", "Show the window (409 when the view is protected)",
               additionalResponses: NotFoundAndViewProtected),
            Op("instance_hide", ApiDomain.Instance, HttpVerb.Post, "/instances/{id}/hide", RiskTier.T1,
               "instance:control", "Hide the window", additionalResponses: NotFoundOnly),
            Op("instance_release", ApiDomain.Instance, HttpVerb.Delete, "/instances/{id}", RiskTier.T1,
               "instance:control",
               "Release the instance back to the pool (the pool decides restart-vs-close; not a forced close)",
               successStatusCode: ApiStatus.NoContent, additionalResponses: NotFoundAndInstanceBusy),
            Op("tabs_list", ApiDomain.Instance, HttpVerb.Get, "/instances/{id}/tabs", RiskTier.T0, "instance:read",
               "List tabs", additionalResponses: NotFoundOnly),
            Op("tab_create", ApiDomain.Instance, HttpVerb.Post, "/instances/{id}/tabs", RiskTier.T1,
               "instance:interact", "New tab", additionalResponses: NotFoundOnly),
            Op("tab_activate", ApiDomain.Instance, HttpVerb.Post, "/instances/{id}/tabs/{tabId}/activate",
               RiskTier.T1, "instance:interact", "Activate tab", additionalResponses: NotFoundOnly),
            Op("tab_close", ApiDomain.Instance, HttpVerb.Delete, "/instances/{id}/tabs/{tabId}", RiskTier.T1,
               "instance:interact", "Close tab", additionalResponses: NotFoundOnly),
            Op("tab_navigate", ApiDomain.Instance, HttpVerb.Post, "/instances/{id}/tabs/{tabId}/navigate",
               RiskTier.T1, "instance:interact", "Navigate to URL", additionalResponses: NotFoundOnly),
            Op("tab_dom_get", ApiDomain.Instance, HttpVerb.Get, "/instances/{id}/tabs/{tabId}/dom", RiskTier.T0,
               "instance:read", "DOM text (tag filter, pagination)", additionalResponses: NotFoundAndDomUnavailable),

            // Element attribute/event — XPath in the query string so it can contain "/" and "(".
            Op("element_attribute_get", ApiDomain.Instance, HttpVerb.Get,
               "/instances/{id}/tabs/{tabId}/elements/attribute", RiskTier.T0, "instance:read",
               "Get attribute by XPath", additionalResponses: NotFoundOnly),
            Op("element_attribute_set", ApiDomain.Instance, HttpVerb.Put,
               "/instances/{id}/tabs/{tabId}/elements/attribute", RiskTier.T1, "instance:interact",
               "Set attribute by XPath", additionalResponses: NotFoundOnly),
            Op("element_event", ApiDomain.Instance, HttpVerb.Post,
               "/instances/{id}/tabs/{tabId}/elements/event", RiskTier.T1, "instance:interact",
               "Raise a DOM event (click/input/submit/...)", additionalResponses: NotFoundOnly),

            // ---- Android (Zenvalor Droid) ----
            Op("devices_list", ApiDomain.Android, HttpVerb.Get, "/android/devices", RiskTier.T0, "instance:read",
               "List the devices this process drives"),
            Op("device_start", ApiDomain.Android, HttpVerb.Post, "/android/devices/{id}/start", RiskTier.T2,
               "instance:control", "Start/attach the device and wait until it is ready",
               additionalResponses: NotFoundOnly),
            Op("device_get", ApiDomain.Android, HttpVerb.Get, "/android/devices/{id}", RiskTier.T0, "instance:read",
               "Device metadata (id, name, running state)", additionalResponses: NotFoundOnly),
            Op("device_screen_get", ApiDomain.Android, HttpVerb.Get, "/android/devices/{id}/screen",
               RiskTier.T0, "instance:read", "Real screen resolution in pixels",
               additionalResponses: NotFoundOnly),
            Op("device_source_get", ApiDomain.Android, HttpVerb.Get, "/android/devices/{id}/source",
               RiskTier.T0, "instance:read", "Current UI tree (raw page source)", additionalResponses: NotFoundOnly),
            Op("device_apps_get", ApiDomain.Android, HttpVerb.Get, "/android/devices/{id}/apps",
               RiskTier.T0, "instance:read", "Applications installed on the device",
               additionalResponses: NotFoundOnly),

            // ---- cross-cutting ----
            Op("auth_keys_create", ApiDomain.CrossCutting, HttpVerb.Post, "/auth/keys", RiskTier.T3, "admin",
               "Issue an ApiKey (raw key shown once)", successStatusCode: ApiStatus.Created),
            Op("auth_keys_list", ApiDomain.CrossCutting, HttpVerb.Get, "/auth/keys", RiskTier.T3, "admin",
               "List keys (no raw key)"),
            Op("auth_keys_revoke", ApiDomain.CrossCutting, HttpVerb.Delete, "/auth/keys/{id}", RiskTier.T3, "admin",
               "Revoke a key (immediate)", successStatusCode: ApiStatus.NoContent, additionalResponses: NotFoundOnly),
            Op("auth_whoami", ApiDomain.CrossCutting, HttpVerb.Get, "/auth/whoami", RiskTier.T0, null,
               "Scopes/tier of the current key"),
            Op("audit_get", ApiDomain.CrossCutting, HttpVerb.Get, "/audit", RiskTier.T0, "admin",
               "Audit log of calls"),
            Op("capabilities", ApiDomain.CrossCutting, HttpVerb.Get, "/capabilities", RiskTier.T0, null,
               "Manifest: operations, tiers, required scopes"),
            Op("confirmations_list", ApiDomain.CrossCutting, HttpVerb.Get, "/confirmations", RiskTier.T0, null,
               "Pending HITL confirmations", implemented: false),
            Op("confirmation_approve", ApiDomain.CrossCutting, HttpVerb.Post, "/confirmations/{id}/approve",
               RiskTier.T0, null, "Approve an operation (UI only)", implemented: false),
            Op("confirmation_reject", ApiDomain.CrossCutting, HttpVerb.Post, "/confirmations/{id}/reject",
               RiskTier.T0, null, "Reject an operation (UI only)", implemented: false),
            };
        }
    }
}
