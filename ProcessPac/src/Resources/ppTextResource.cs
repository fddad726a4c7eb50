/*
 * Serves localized text as static, read-only string properties. Each property asks the class's
 * ResourceManager for one named entry under the culture held in resourceCulture. Every getter
 * passes a key literal that matches its own property name character for character, and only the
 * literal decides which entry is found. No getter caches, formats or checks its result: each read
 * does a new lookup and returns whatever comes back. The properties never touch one another, so
 * callers may read them in any order, any number of times.
 */
namespace ProcessPac.Resources {
    internal partial class ppText {

        /// <summary>
        /// Looks up the entry keyed "MSG_MISSING_EXT_AXES_VALUES". Its all-caps style differs from
        /// neighbours such as MSG_MissingFile, but that spelling must stay as it is, because the
        /// lookup uses the key string and not the property name.
        /// </summary>
        internal static string MSG_MISSING_EXT_AXES_VALUES {
            get {
                return ResourceManager.GetString("MSG_MISSING_EXT_AXES_VALUES", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup runs inside the getter, so it uses the culture in resourceCulture at the
        /// moment of the read, not when the class was first touched. A caller that keeps this
        /// string across a culture change keeps the older text.
        /// </summary>
        internal static string MSG_MissingActionInstructionDescription {
            get {
                return ResourceManager.GetString("MSG_MissingActionInstructionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result is returned without a null check or fallback here. Whatever the lookup yields
        /// for an absent key reaches the caller unchanged, so callers that concatenate or display
        /// it must cope with that themselves.
        /// </summary>
        internal static string MSG_MissingFile {
            get {
                return ResourceManager.GetString("MSG_MissingFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming this property is safe for the lookup, because the key literal is separate from
        /// the member name. Editing the literal without also renaming the entry in the resource
        /// data makes the getter find nothing.
        /// </summary>
        internal static string MSG_MissingMoveInstructionDescription {
            get {
                return ResourceManager.GetString("MSG_MissingMoveInstructionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// There is no setter, so this text cannot be replaced through the class at run time.
        /// Changing what users see means editing the stored entry for "MSG_MissingOptions".
        /// </summary>
        internal static string MSG_MissingOptions {
            get {
                return ResourceManager.GetString("MSG_MissingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every read costs one call into the resource lookup. A loop that shows this text many
        /// times can read it once into a local, at the price of not seeing a later culture change.
        /// </summary>
        internal static string MSG_MissingSyncIdent {
            get {
                return ResourceManager.GetString("MSG_MissingSyncIdent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter does no formatting. If the stored text needs names or values filled in, the
        /// caller must insert them after reading it.
        /// </summary>
        internal static string MSG_MissingTools {
            get {
                return ResourceManager.GetString("MSG_MissingTools", resourceCulture);
            }
        }
        
        /// <summary>
        /// Being static, the property needs no instance of the class. Any code in the same assembly
        /// can read it directly, because the internal modifier keeps it out of other assemblies.
        /// </summary>
        internal static string MSG_MissingWorkObjects {
            get {
                return ResourceManager.GetString("MSG_MissingWorkObjects", resourceCulture);
            }
        }
        
        /// <summary>
        /// The MSG_ prefix, and the other prefixes in this class, only group entries by name. The
        /// runtime lookup treats every key the same way whatever its prefix.
        /// </summary>
        internal static string MSG_MOVE_TO_FAILED {
            get {
                return ResourceManager.GetString("MSG_MOVE_TO_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored text for "MSG_MUST_BE_MOTION_ITEM" as a plain string. It carries no
        /// link to any type check, so the caller decides when the message applies.
        /// </summary>
        internal static string MSG_MUST_BE_MOTION_ITEM {
            get {
                return ResourceManager.GetString("MSG_MUST_BE_MOTION_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same lookup pattern as every other member here. Only the key literal differs, and
        /// that literal alone decides which entry is returned.
        /// </summary>
        internal static string MSG_MustBeAnInstructionWithATarget {
            get {
                return ResourceManager.GetString("MSG_MustBeAnInstructionWithATarget", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property only supplies text. Any check that an input really is numeric happens in
        /// the caller before this message is chosen.
        /// </summary>
        internal static string MSG_MustBeANumber {
            get {
                return ResourceManager.GetString("MSG_MustBeANumber", resourceCulture);
            }
        }
        
        /// <summary>
        /// Together with MSG_NameHasMoreThan_II below, this is one of a pair of entries that are
        /// fetched separately. Reading both costs two lookups, and the getter does not join them.
        /// For example, a caller that reads _I, then _II, gets two independent strings and decides
        /// itself what goes between them.
        /// </summary>
        internal static string MSG_NameHasMoreThan_I {
            get {
                return ResourceManager.GetString("MSG_NameHasMoreThan_I", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second half of the _I/_II pair. If resourceCulture changes between reading
        /// _I and this entry, the two parts can come from different cultures, so read both together
        /// when they are combined.
        /// </summary>
        internal static string MSG_NameHasMoreThan_II {
            get {
                return ResourceManager.GetString("MSG_NameHasMoreThan_II", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "MSG_NameUsed" under the current culture. Nothing in the getter knows which
        /// name was in conflict; the caller adds that detail itself.
        /// </summary>
        internal static string MSG_NameUsed {
            get {
                return ResourceManager.GetString("MSG_NameUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches the entry named "MSG_NEED_STATICERRORINFO". The key is spelled in capitals with
        /// no separators, and the literal must match the stored entry exactly.
        /// </summary>
        internal static string MSG_NEED_STATICERRORINFO {
            get {
                return ResourceManager.GetString("MSG_NEED_STATICERRORINFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// Follows the same single-call pattern. The key "MSG_NOCOLLISIONSET_PARTPROGRAM" is the
        /// only input, and the culture comes from resourceCulture.
        /// </summary>
        internal static string MSG_NOCOLLISIONSET_PARTPROGRAM {
            get {
                return ResourceManager.GetString("MSG_NOCOLLISIONSET_PARTPROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_NoCutName and MSG_NoName below are different keys with separate lookups. Changing
        /// one entry's text has no effect on the other.
        /// </summary>
        internal static string MSG_NoCutName {
            get {
                return ResourceManager.GetString("MSG_NoCutName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unrelated to the NAME property further down: the two use the keys "MSG_NoName" and
        /// "NAME", and each returns only its own entry.
        /// </summary>
        internal static string MSG_NoName {
            get {
                return ResourceManager.GetString("MSG_NoName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the text for "MSG_NOT_AN_AIR_MOVE". This getter and MSG_OnlyInterpolateAirMove
        /// read separate entries, even though their names suggest related cases.
        /// </summary>
        internal static string MSG_NOT_AN_AIR_MOVE {
            get {
                return ResourceManager.GetString("MSG_NOT_AN_AIR_MOVE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is one of several MSG_NotAbleTo entries. Each is its own key, so a caller that
        /// reports several failures reads each message separately.
        /// </summary>
        internal static string MSG_NotAbleToAttachTheControllerToVirtualPanel {
            get {
                return ResourceManager.GetString("MSG_NotAbleToAttachTheControllerToVirtualPanel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup only returns text. It does nothing to find or start anything itself, whatever
        /// the name suggests.
        /// </summary>
        internal static string MSG_NotAbleToFindVirtualArc {
            get {
                return ResourceManager.GetString("MSG_NotAbleToFindVirtualArc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_NotAbleToImport". A caller that builds a longer import warning, for instance
        /// with MSG_PressCancelToAbortImport, reads each piece by its own property.
        /// </summary>
        internal static string MSG_NotAbleToImport {
            get {
                return ResourceManager.GetString("MSG_NotAbleToImport", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text comes from the entry "MSG_NotAbleToJumpToSelectedTarget", evaluated under
        /// resourceCulture at the time of this read.
        /// </summary>
        internal static string MSG_NotAbleToJumpToSelectedTarget {
            get {
                return ResourceManager.GetString("MSG_NotAbleToJumpToSelectedTarget", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this one may run any number of times. Nothing is counted or
        /// stored between reads.
        /// </summary>
        internal static string MSG_NotAbleToSetTheControllerToAutoMode {
            get {
                return ResourceManager.GetString("MSG_NotAbleToSetTheControllerToAutoMode", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "MSG_NotDeclaredInTheVC" is used as written. Any expansion of its abbreviation
        /// exists only in the stored text, not in code.
        /// </summary>
        internal static string MSG_NotDeclaredInTheVC {
            get {
                return ResourceManager.GetString("MSG_NotDeclaredInTheVC", resourceCulture);
            }
        }
        
        /// <summary>
        /// Supplies fixed message text only. Any argument counts the caller wants to show must be
        /// added to the string after it is read.
        /// </summary>
        internal static string MSG_NotHaveSameNumberOfArguments {
            get {
                return ResourceManager.GetString("MSG_NotHaveSameNumberOfArguments", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_NotPresentInTheStation and MSG_PresentButDifferentType are separate entries.
        /// Choosing between them is left entirely to the caller.
        /// </summary>
        internal static string MSG_NotPresentInTheStation {
            get {
                return ResourceManager.GetString("MSG_NotPresentInTheStation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "MSG_NoUserOrient" with no default value, so an empty or absent entry comes
        /// straight back to the caller.
        /// </summary>
        internal static string MSG_NoUserOrient {
            get {
                return ResourceManager.GetString("MSG_NoUserOrient", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property named MSG_Null returns the stored entry "MSG_Null". It does not return a
        /// null reference by design; the returned text is whatever that entry holds.
        /// </summary>
        internal static string MSG_Null {
            get {
                return ResourceManager.GetString("MSG_Null", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a single-lookup getter. Listing which items failed, if that is wanted, is the
        /// caller's job.
        /// </summary>
        internal static string MSG_OneOrMoreItemsAreInvalid {
            get {
                return ResourceManager.GetString("MSG_OneOrMoreItemsAreInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_OnlyInterpolateAirMove". Its text is independent of MSG_NOT_AN_AIR_MOVE, so
        /// the two can be reworded separately.
        /// </summary>
        internal static string MSG_OnlyInterpolateAirMove {
            get {
                return ResourceManager.GetString("MSG_OnlyInterpolateAirMove", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "MSG_OnlySelectedItemCannotBeApproach" under the current
        /// culture, without any changes.
        /// </summary>
        internal static string MSG_OnlySelectedItemCannotBeApproach {
            get {
                return ResourceManager.GetString("MSG_OnlySelectedItemCannotBeApproach", resourceCulture);
            }
        }
        
        /// <summary>
        /// Supplies only the text. No joint values or limits are read or compared in this getter.
        /// </summary>
        internal static string MSG_OutsideJointLimits {
            get {
                return ResourceManager.GetString("MSG_OutsideJointLimits", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PathAfter and PathBefore entries are read separately, and their order in this class
        /// does not matter. For example, reading PathBefore and then PathAfter gives the same two
        /// strings as reading them the other way round, as long as the culture stays the same.
        /// </summary>
        internal static string MSG_PartProgram_PathAfter {
            get {
                return ResourceManager.GetString("MSG_PartProgram_PathAfter", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the Before half of the pair above. It uses its own key,
        /// "MSG_PartProgram_PathBefore", and its own lookup.
        /// </summary>
        internal static string MSG_PartProgram_PathBefore {
            get {
                return ResourceManager.GetString("MSG_PartProgram_PathBefore", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "MSG_PathEdge_Window_Open". Reading it opens nothing; it only fetches a
        /// string.
        /// </summary>
        internal static string MSG_PathEdge_Window_Open {
            get {
                return ResourceManager.GetString("MSG_PathEdge_Window_Open", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a plain text fetch. Whatever is created, and when, is decided outside this
        /// getter.
        /// </summary>
        internal static string MSG_PathWillBeCreatedAutomatically {
            get {
                return ResourceManager.GetString("MSG_PathWillBeCreatedAutomatically", resourceCulture);
            }
        }
        
        /// <summary>
        /// Used as a separate entry from MSG_NotPresentInTheStation. Only the key literal tells the
        /// two apart at run time.
        /// </summary>
        internal static string MSG_PresentButDifferentType {
            get {
                return ResourceManager.GetString("MSG_PresentButDifferentType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_PressCancelToAbortImport". Any dialog buttons this text refers to are set up
        /// by the caller, not here.
        /// </summary>
        internal static string MSG_PressCancelToAbortImport {
            get {
                return ResourceManager.GetString("MSG_PressCancelToAbortImport", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_Procedure and MSG_ProcedureCall below are separate keys. One is not a prefix lookup
        /// of the other; each returns exactly its own entry.
        /// </summary>
        internal static string MSG_Procedure {
            get {
                return ResourceManager.GetString("MSG_Procedure", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "MSG_ProcedureCall" under resourceCulture, following the same pattern as the
        /// entry above.
        /// </summary>
        internal static string MSG_ProcedureCall {
            get {
                return ResourceManager.GetString("MSG_ProcedureCall", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_ProcEndNotFound and MSG_ProcStartNotFound are separate entries. A caller that
        /// reports a missing start and a missing end reads two strings.
        /// </summary>
        internal static string MSG_ProcEndNotFound {
            get {
                return ResourceManager.GetString("MSG_ProcEndNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gives back the stored text for "MSG_ProcStartNotFound" exactly as it is stored.
        /// </summary>
        internal static string MSG_ProcStartNotFound {
            get {
                return ResourceManager.GetString("MSG_ProcStartNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The general Max and Min range texts come from two lookups. A message such as "between
        /// min and max" must be put together by the caller from both reads, plus the numbers.
        /// </summary>
        internal static string MSG_RANGE_General_Max {
            get {
                return ResourceManager.GetString("MSG_RANGE_General_Max", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the lower-bound half of the general range pair. No numeric limit is stored or
        /// returned here, only text.
        /// </summary>
        internal static string MSG_RANGE_General_Min {
            get {
                return ResourceManager.GetString("MSG_RANGE_General_Min", resourceCulture);
            }
        }
        
        /// <summary>
        /// Together with MSG_RANGE_RefVectX_2, this is a two-part entry read by two separate calls.
        /// Keep both reads under one culture if their results are joined.
        /// </summary>
        internal static string MSG_RANGE_RefVectX_1 {
            get {
                return ResourceManager.GetString("MSG_RANGE_RefVectX_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second part of the RefVectX pair. Its key, "MSG_RANGE_RefVectX_2", must
        /// match the stored entry exactly.
        /// </summary>
        internal static string MSG_RANGE_RefVectX_2 {
            get {
                return ResourceManager.GetString("MSG_RANGE_RefVectX_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "MSG_RANGE_RefVectZ_Max". There is no matching Min getter among these
        /// members, so any lower-bound wording for this case comes from elsewhere.
        /// </summary>
        internal static string MSG_RANGE_RefVectZ_Max {
            get {
                return ResourceManager.GetString("MSG_RANGE_RefVectZ_Max", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_REPLACE_INST1 and MSG_REPLACE_INST2 are fetched independently, and joining them, if
        /// wanted, is up to the caller.
        /// </summary>
        internal static string MSG_REPLACE_INST1 {
            get {
                return ResourceManager.GetString("MSG_REPLACE_INST1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second REPLACE_INST entry. Its lookup does not depend on whether INST1 was
        /// read first.
        /// </summary>
        internal static string MSG_REPLACE_INST2 {
            get {
                return ResourceManager.GetString("MSG_REPLACE_INST2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only supplies the wording. Nothing in this getter restarts or closes any application.
        /// </summary>
        internal static string MSG_RestartRobotStudio {
            get {
                return ResourceManager.GetString("MSG_RestartRobotStudio", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_RetryOperation". Any retry loop that shows this text lives in the caller.
        /// </summary>
        internal static string MSG_RetryOperation {
            get {
                return ResourceManager.GetString("MSG_RetryOperation", resourceCulture);
            }
        }
        
        /// <summary>
        /// The MSG_RS_ entries differ from other MSG_ entries only by name. The lookup is the same
        /// call with a different key.
        /// </summary>
        internal static string MSG_RS_ConfigurePathDisabled {
            get {
                return ResourceManager.GetString("MSG_RS_ConfigurePathDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "MSG_RS_SyncToVCDisabled" under the current culture, returned as stored.
        /// </summary>
        internal static string MSG_RS_SyncToVCDisabled {
            get {
                return ResourceManager.GetString("MSG_RS_SyncToVCDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the first of the SavePathAsTemplate I/II pair. The two are separate keys, read
        /// one at a time.
        /// </summary>
        internal static string MSG_SavePathAsTemplateI {
            get {
                return ResourceManager.GetString("MSG_SavePathAsTemplateI", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second half of that pair. If both are shown as one message, read them back
        /// to back so that one culture applies to both.
        /// </summary>
        internal static string MSG_SavePathAsTemplateII {
            get {
                return ResourceManager.GetString("MSG_SavePathAsTemplateII", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gives back text for "MSG_SeeOutputWindowForMoreInformation". Writing anything to an
        /// output window is done elsewhere.
        /// </summary>
        internal static string MSG_SeeOutputWindowForMoreInformation {
            get {
                return ResourceManager.GetString("MSG_SeeOutputWindowForMoreInformation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns stored wording only; this getter opens no file picker.
        /// </summary>
        internal static string MSG_SelectAnotherFile {
            get {
                return ResourceManager.GetString("MSG_SelectAnotherFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "MSG_SELECTED_RANGE" is in capitals, unlike its neighbours, and must stay as it
        /// is to match the stored entry.
        /// </summary>
        internal static string MSG_SELECTED_RANGE {
            get {
                return ResourceManager.GetString("MSG_SELECTED_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_SelectedActionInstruction and MSG_SelectedMoveInstruction are independent entries
        /// read by key.
        /// </summary>
        internal static string MSG_SelectedActionInstruction {
            get {
                return ResourceManager.GetString("MSG_SelectedActionInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the text for "MSG_SelectedFileNotAValidFile". No file is opened or checked by
        /// this getter.
        /// </summary>
        internal static string MSG_SelectedFileNotAValidFile {
            get {
                return ResourceManager.GetString("MSG_SelectedFileNotAValidFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_SelectEdge and MSG_SelectEdgeLocation are two keys; reading one never returns the
        /// other's text.
        /// </summary>
        internal static string MSG_SelectEdge {
            get {
                return ResourceManager.GetString("MSG_SelectEdge", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "MSG_SelectEdgeLocation" under resourceCulture.
        /// </summary>
        internal static string MSG_SelectEdgeLocation {
            get {
                return ResourceManager.GetString("MSG_SelectEdgeLocation", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the move counterpart of MSG_SelectedActionInstruction and follows the same
        /// single-lookup pattern.
        /// </summary>
        internal static string MSG_SelectedMoveInstruction {
            get {
                return ResourceManager.GetString("MSG_SelectedMoveInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only text is returned. Checking a selection against section boundaries is outside this
        /// getter.
        /// </summary>
        internal static string MSG_SelectionMustIncludeCompleteSections {
            get {
                return ResourceManager.GetString("MSG_SelectionMustIncludeCompleteSections", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored entry "MSG_SomeFunctionsMayNotWorkCorrectly" as it is. A caller may
        /// add a cause before or after it.
        /// </summary>
        internal static string MSG_SomeFunctionsMayNotWorkCorrectly {
            get {
                return ResourceManager.GetString("MSG_SomeFunctionsMayNotWorkCorrectly", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_StationRequired". Whether a station exists is not checked here.
        /// </summary>
        internal static string MSG_StationRequired {
            get {
                return ResourceManager.GetString("MSG_StationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns only the message. No length is measured or limited in this getter.
        /// </summary>
        internal static string MSG_StringTooLong {
            get {
                return ResourceManager.GetString("MSG_StringTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "MSG_TEXT_ALL_OPEN_TASKS" is looked up the same way as the message keys, even
        /// though its name adds TEXT.
        /// </summary>
        internal static string MSG_TEXT_ALL_OPEN_TASKS {
            get {
                return ResourceManager.GetString("MSG_TEXT_ALL_OPEN_TASKS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Supplies wording only; no connection is attempted when this property is read.
        /// </summary>
        internal static string MSG_UnableToConnectToVirtualController {
            get {
                return ResourceManager.GetString("MSG_UnableToConnectToVirtualController", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PDispOff and PDispSet entries are separate keys with separate lookups.
        /// </summary>
        internal static string MSG_UnableToCreatePDispOffInstruction {
            get {
                return ResourceManager.GetString("MSG_UnableToCreatePDispOffInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "MSG_UnableToCreatePDispSetInstruction" unchanged, under the current
        /// culture.
        /// </summary>
        internal static string MSG_UnableToCreatePDispSetInstruction {
            get {
                return ResourceManager.GetString("MSG_UnableToCreatePDispSetInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// A fixed text fetch; it reads no controller data.
        /// </summary>
        internal static string MSG_UnableToReadAllControllerInfo {
            get {
                return ResourceManager.GetString("MSG_UnableToReadAllControllerInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_UnknownReason". A caller can use it as the reason part when no cause is
        /// known, combining it with another message itself.
        /// </summary>
        internal static string MSG_UnknownReason {
            get {
                return ResourceManager.GetString("MSG_UnknownReason", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "MSG_UpdateMoveInstructionDescriptionAndOrTemplate". The
        /// getter makes no choice between description and template.
        /// </summary>
        internal static string MSG_UpdateMoveInstructionDescriptionAndOrTemplate {
            get {
                return ResourceManager.GetString("MSG_UpdateMoveInstructionDescriptionAndOrTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        /// The min-limit and max-limit messages are separate entries. For example, a value of 5
        /// checked against limits 10 and 20 is compared by the caller, which then reads this
        /// property.
        /// </summary>
        internal static string MSG_ValueLessThanMinLimit {
            get {
                return ResourceManager.GetString("MSG_ValueLessThanMinLimit", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the upper-limit counterpart. Limit numbers are not part of the lookup, so the
        /// caller adds them to the text.
        /// </summary>
        internal static string MSG_ValueMoreThanMaxLimit {
            get {
                return ResourceManager.GetString("MSG_ValueMoreThanMaxLimit", resourceCulture);
            }
        }
        
        /// <summary>
        /// MSG_VECTOR_CAN_NOT_BE_0 and MSG_ZeroVector are two distinct keys. Callers choose which
        /// one to show, and the entries can differ in wording.
        /// </summary>
        internal static string MSG_VECTOR_CAN_NOT_BE_0 {
            get {
                return ResourceManager.GetString("MSG_VECTOR_CAN_NOT_BE_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "MSG_VirtualArcIsAlreadyRunning" only. The running state is not queried here.
        /// </summary>
        internal static string MSG_VirtualArcIsAlreadyRunning {
            get {
                return ResourceManager.GetString("MSG_VirtualArcIsAlreadyRunning", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a separate entry from the "already running" text above, looked up by its own
        /// key.
        /// </summary>
        internal static string MSG_VirtualArcNeedToBeStopped {
            get {
                return ResourceManager.GetString("MSG_VirtualArcNeedToBeStopped", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored text for "MSG_WillNotBeAddedToTheFile". The item name, if shown, is
        /// added by the caller.
        /// </summary>
        internal static string MSG_WillNotBeAddedToTheFile {
            get {
                return ResourceManager.GetString("MSG_WillNotBeAddedToTheFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second zero-vector entry. It is independent of MSG_VECTOR_CAN_NOT_BE_0 and
        /// returned as stored.
        /// </summary>
        internal static string MSG_ZeroVector {
            get {
                return ResourceManager.GetString("MSG_ZeroVector", resourceCulture);
            }
        }
        
        /// <summary>
        /// The MSGBOX_ prefix has no effect on the lookup. This text can be shown anywhere, and a
        /// message box is only one choice the caller might make.
        /// </summary>
        internal static string MSGBOX_ControllerInNonAutoMode {
            get {
                return ResourceManager.GetString("MSGBOX_ControllerInNonAutoMode", resourceCulture);
            }
        }

        /// <summary>
        /// The key "NAME" is a bare word, unlike the prefixed keys around it, and is looked up
        /// exactly as written.
        /// </summary>
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "Name_Edge". This is a separate entry from the NAME property above.
        /// </summary>
        internal static string Name_Edge {
            get {
                return ResourceManager.GetString("Name_Edge", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ObjectConfiguration_ entries share a prefix but are read one at a time. A form
        /// showing joint, plate thicknesses and position needs four reads.
        /// </summary>
        internal static string ObjectConfiguration_Joint {
            get {
                return ResourceManager.GetString("ObjectConfiguration_Joint", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plate 1 and plate 2 thickness texts are separate keys, so their wording can differ per
        /// culture.
        /// </summary>
        internal static string ObjectConfiguration_Plate_1_thickness {
            get {
                return ResourceManager.GetString("ObjectConfiguration_Plate_1_thickness", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the second-plate counterpart of the entry above, with its own lookup.
        /// </summary>
        internal static string ObjectConfiguration_Plate_2_thickness {
            get {
                return ResourceManager.GetString("ObjectConfiguration_Plate_2_thickness", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "ObjectConfiguration_Position" under resourceCulture.
        /// </summary>
        internal static string ObjectConfiguration_Position {
            get {
                return ResourceManager.GetString("ObjectConfiguration_Position", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two OffsetType_ entries are independent strings. A caller listing both as choices
        /// reads them in whatever order it shows them.
        /// </summary>
        internal static string OffsetType_PositionAsStickout {
            get {
                return ResourceManager.GetString("OffsetType_PositionAsStickout", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "OffsetType_PositionInTargetReference".
        /// </summary>
        internal static string OffsetType_PositionInTargetReference {
            get {
                return ResourceManager.GetString("OffsetType_PositionInTargetReference", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptimizeTargets_Angle_Step and OptimizeTargets_Angle_Step_Number are two keys. The
        /// longer name is not built from the shorter one at run time.
        /// </summary>
        internal static string OptimizeTargets_Angle_Step {
            get {
                return ResourceManager.GetString("OptimizeTargets_Angle_Step", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the text for "OptimizeTargets_Angle_Step_Number". Any step count shown beside it
        /// comes from the caller.
        /// </summary>
        internal static string OptimizeTargets_Angle_Step_Number {
            get {
                return ResourceManager.GetString("OptimizeTargets_Angle_Step_Number", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is fetched with no numeric value attached; any angle shown with it is supplied
        /// by the caller.
        /// </summary>
        internal static string OptimizeTargets_Axis5_Min_Angle {
            get {
                return ResourceManager.GetString("OptimizeTargets_Axis5_Min_Angle", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry and the min-angle text above have separate keys, so changing one does not
        /// change the other.
        /// </summary>
        internal static string OptimizeTargets_Check_Axis5_MinAngle {
            get {
                return ResourceManager.GetString("OptimizeTargets_Check_Axis5_MinAngle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OptimizeTargets_Check_Axis5_Sign_To_JointMoves" unchanged.
        /// </summary>
        internal static string OptimizeTargets_Check_Axis5_Sign_To_JointMoves {
            get {
                return ResourceManager.GetString("OptimizeTargets_Check_Axis5_Sign_To_JointMoves", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two Copy_*_From_Selected entries are separate lookups. Showing both costs two calls.
        /// </summary>
        internal static string OptimizeTargets_Copy_Ori_From_Selected {
            get {
                return ResourceManager.GetString("OptimizeTargets_Copy_Ori_From_Selected", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OptimizeTargets_Copy_X_From_Selected".
        /// </summary>
        internal static string OptimizeTargets_Copy_X_From_Selected {
            get {
                return ResourceManager.GetString("OptimizeTargets_Copy_X_From_Selected", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptimizeTargets_Interpolate_ entries all use the same pattern. Each read returns
        /// only its own key's text.
        /// </summary>
        internal static string OptimizeTargets_Interpolate_ExternalAxes {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_ExternalAxes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptimizeTargets_Interpolate_RobotWrist" under resourceCulture.
        /// </summary>
        internal static string OptimizeTargets_Interpolate_RobotWrist {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_RobotWrist", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptimizeTargets_Interpolate_Targets is its own key. Reading it does not pull in the
        /// _Object, _RCS or _World variants below.
        /// </summary>
        internal static string OptimizeTargets_Interpolate_Targets {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_Targets", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored text for "OptimizeTargets_Interpolate_Targets_Object".
        /// </summary>
        internal static string OptimizeTargets_Interpolate_Targets_Object {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_Targets_Object", resourceCulture);
            }
        }
        
        /// <summary>
        /// The RCS_AllAxes and RCS_ZFixed entries are two keys read one at a time.
        /// </summary>
        internal static string OptimizeTargets_Interpolate_Targets_RCS_AllAxes {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_Targets_RCS_AllAxes", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the ZFixed counterpart of the entry above.
        /// </summary>
        internal static string OptimizeTargets_Interpolate_Targets_RCS_ZFixed {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_Targets_RCS_ZFixed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OptimizeTargets_Interpolate_Targets_World".
        /// </summary>
        internal static string OptimizeTargets_Interpolate_Targets_World {
            get {
                return ResourceManager.GetString("OptimizeTargets_Interpolate_Targets_World", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OptimizeTargets_Minimize_Axes_Move". The getter performs no optimization; it only
        /// fetches text.
        /// </summary>
        internal static string OptimizeTargets_Minimize_Axes_Move {
            get {
                return ResourceManager.GetString("OptimizeTargets_Minimize_Axes_Move", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the "OptimizeTargets_Options" entry, independent of the other OptimizeTargets_
        /// texts.
        /// </summary>
        internal static string OptimizeTargets_Options {
            get {
                return ResourceManager.GetString("OptimizeTargets_Options", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Pivot_ToolX entries (base, Align, AngleLabel, AngleMax, AngleMin) are five separate
        /// lookups.
        /// </summary>
        internal static string OptimizeTargets_Pivot_ToolX {
            get {
                return ResourceManager.GetString("OptimizeTargets_Pivot_ToolX", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptimizeTargets_Pivot_ToolX_Align".
        /// </summary>
        internal static string OptimizeTargets_Pivot_ToolX_Align {
            get {
                return ResourceManager.GetString("OptimizeTargets_Pivot_ToolX_Align", resourceCulture);
            }
        }
        
        /// <summary>
        /// A label text only; the angle it refers to is not part of this value.
        /// </summary>
        internal static string OptimizeTargets_Pivot_ToolX_AngleLabel {
            get {
                return ResourceManager.GetString("OptimizeTargets_Pivot_ToolX_AngleLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AngleMax and AngleMin texts come from two calls. Numeric bounds, if shown, are added
        /// by the caller.
        /// </summary>
        internal static string OptimizeTargets_Pivot_ToolX_AngleMax {
            get {
                return ResourceManager.GetString("OptimizeTargets_Pivot_ToolX_AngleMax", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the lower-bound counterpart of AngleMax, with its own key.
        /// </summary>
        internal static string OptimizeTargets_Pivot_ToolX_AngleMin {
            get {
                return ResourceManager.GetString("OptimizeTargets_Pivot_ToolX_AngleMin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only text is returned. The getter changes no axis value.
        /// </summary>
        internal static string OptimizeTargets_Set_Axis2_To_Zero {
            get {
                return ResourceManager.GetString("OptimizeTargets_Set_Axis2_To_Zero", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored entry "OptimizeTargets_Spin_X_To_RobotBase".
        /// </summary>
        internal static string OptimizeTargets_Spin_X_To_RobotBase {
            get {
                return ResourceManager.GetString("OptimizeTargets_Spin_X_To_RobotBase", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptimizeTargets_Weight_Axes and its _Label entry are separate keys.
        /// </summary>
        internal static string OptimizeTargets_Weight_Axes {
            get {
                return ResourceManager.GetString("OptimizeTargets_Weight_Axes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches the label text for the weight entry above, under the same culture if both are
        /// read together.
        /// </summary>
        internal static string OptimizeTargets_Weight_Axes_Label {
            get {
                return ResourceManager.GetString("OptimizeTargets_Weight_Axes_Label", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptSet_ entries share a prefix only by name; each lookup is independent.
        /// </summary>
        internal static string OptSet_Base {
            get {
                return ResourceManager.GetString("OptSet_Base", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptSet_BaseBack and OptSet_BaseFront are two keys. A caller offering both as choices
        /// reads each one.
        /// </summary>
        internal static string OptSet_BaseBack {
            get {
                return ResourceManager.GetString("OptSet_BaseBack", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OptSet_BaseFront".
        /// </summary>
        internal static string OptSet_BaseFront {
            get {
                return ResourceManager.GetString("OptSet_BaseFront", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OptSet_DlgCaption". Setting a window caption with it is left to the caller.
        /// </summary>
        internal static string OptSet_DlgCaption {
            get {
                return ResourceManager.GetString("OptSet_DlgCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptSet_Elbow, ElbowDown and ElbowUp are three separate entries.
        /// </summary>
        internal static string OptSet_Elbow {
            get {
                return ResourceManager.GetString("OptSet_Elbow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptSet_ElbowDown" unchanged.
        /// </summary>
        internal static string OptSet_ElbowDown {
            get {
                return ResourceManager.GetString("OptSet_ElbowDown", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the ElbowUp counterpart, read by its own key.
        /// </summary>
        internal static string OptSet_ElbowUp {
            get {
                return ResourceManager.GetString("OptSet_ElbowUp", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptSet_Joint and ObjectConfiguration_Joint are different keys and can hold different
        /// text.
        /// </summary>
        internal static string OptSet_Joint {
            get {
                return ResourceManager.GetString("OptSet_Joint", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "OptSet_PreJointSetting".
        /// </summary>
        internal static string OptSet_PreJointSetting {
            get {
                return ResourceManager.GetString("OptSet_PreJointSetting", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OptSet_SolutionConfig" under resourceCulture.
        /// </summary>
        internal static string OptSet_SolutionConfig {
            get {
                return ResourceManager.GetString("OptSet_SolutionConfig", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only text is returned; no step angle value is stored or computed here.
        /// </summary>
        internal static string OptSet_StepAng {
            get {
                return ResourceManager.GetString("OptSet_StepAng", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptSet_UseAbs" as stored.
        /// </summary>
        internal static string OptSet_UseAbs {
            get {
                return ResourceManager.GetString("OptSet_UseAbs", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptSet_Wrist, WristFlip and WristNoFlip are three distinct lookups.
        /// </summary>
        internal static string OptSet_Wrist {
            get {
                return ResourceManager.GetString("OptSet_Wrist", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OptSet_WristFlip".
        /// </summary>
        internal static string OptSet_WristFlip {
            get {
                return ResourceManager.GetString("OptSet_WristFlip", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the NoFlip counterpart of the entry above.
        /// </summary>
        internal static string OptSet_WristNoFlip {
            get {
                return ResourceManager.GetString("OptSet_WristNoFlip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each OptView_ action has a plain entry and a Tip entry with separate keys. A button and
        /// its tooltip therefore need two reads, for example OptView_Abort and OptView_AbortTip.
        /// </summary>
        internal static string OptView_Abort {
            get {
                return ResourceManager.GetString("OptView_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the tooltip half of the Abort pair.
        /// </summary>
        internal static string OptView_AbortTip {
            get {
                return ResourceManager.GetString("OptView_AbortTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OptView_Accept"; AcceptTip below is read separately.
        /// </summary>
        internal static string OptView_Accept {
            get {
                return ResourceManager.GetString("OptView_Accept", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptView_AcceptTip".
        /// </summary>
        internal static string OptView_AcceptTip {
            get {
                return ResourceManager.GetString("OptView_AcceptTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the Cancel label, independent of its Tip entry.
        /// </summary>
        internal static string OptView_Cancel {
            get {
                return ResourceManager.GetString("OptView_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored tooltip text for "OptView_CancelTip".
        /// </summary>
        internal static string OptView_CancelTip {
            get {
                return ResourceManager.GetString("OptView_CancelTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the Collision label; reading it runs no collision check.
        /// </summary>
        internal static string OptView_Collision {
            get {
                return ResourceManager.GetString("OptView_Collision", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the tooltip entry for Collision, looked up by its own key.
        /// </summary>
        internal static string OptView_CollisionTip {
            get {
                return ResourceManager.GetString("OptView_CollisionTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the Run label only; nothing runs when it is read.
        /// </summary>
        internal static string OptView_Run {
            get {
                return ResourceManager.GetString("OptView_Run", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptView_RunTip".
        /// </summary>
        internal static string OptView_RunTip {
            get {
                return ResourceManager.GetString("OptView_RunTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Setting label and its Tip are two lookups.
        /// </summary>
        internal static string OptView_Setting {
            get {
                return ResourceManager.GetString("OptView_Setting", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OptView_SettingTip".
        /// </summary>
        internal static string OptView_SettingTip {
            get {
                return ResourceManager.GetString("OptView_SettingTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the Update label; its tooltip is read by OptView_UpdateTip.
        /// </summary>
        internal static string OptView_Update {
            get {
                return ResourceManager.GetString("OptView_Update", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OptView_UpdateTip" under resourceCulture.
        /// </summary>
        internal static string OptView_UpdateTip {
            get {
                return ResourceManager.GetString("OptView_UpdateTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the property name and the key literal are spelled "OUPUT_NotFoundInVC". Keep that
        /// spelling, because changing only the literal stops it matching the stored entry.
        /// </summary>
        internal static string OUPUT_NotFoundInVC {
            get {
                return ResourceManager.GetString("OUPUT_NotFoundInVC", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OUTPUT_ entries use the same lookup as every other entry here. The prefix does not
        /// send the text anywhere.
        /// </summary>
        internal static string OUTPUT_ActionInstruction {
            get {
                return ResourceManager.GetString("OUTPUT_ActionInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_Analysing" as stored.
        /// </summary>
        internal static string OUTPUT_Analysing {
            get {
                return ResourceManager.GetString("OUTPUT_Analysing", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_ApproachPointUnReachable"; no reachability check happens here.
        /// </summary>
        internal static string OUTPUT_ApproachPointUnReachable {
            get {
                return ResourceManager.GetString("OUTPUT_ApproachPointUnReachable", resourceCulture);
            }
        }
        
        /// <summary>
        /// A plain text fetch; no license is checked when this property is read.
        /// </summary>
        internal static string OUTPUT_ArcWeldLicenseCheck {
            get {
                return ResourceManager.GetString("OUTPUT_ArcWeldLicenseCheck", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OUTPUT_AWPP entries are separate keys, each returning only its own text.
        /// </summary>
        internal static string OUTPUT_AWPPCheckReach {
            get {
                return ResourceManager.GetString("OUTPUT_AWPPCheckReach", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_AWPPJumpTo".
        /// </summary>
        internal static string OUTPUT_AWPPJumpTo {
            get {
                return ResourceManager.GetString("OUTPUT_AWPPJumpTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "OUTPUT_AWPPModifySetupOrServiceProperties".
        /// </summary>
        internal static string OUTPUT_AWPPModifySetupOrServiceProperties {
            get {
                return ResourceManager.GetString("OUTPUT_AWPPModifySetupOrServiceProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a separate key from the setup/service entry above, with its own lookup.
        /// </summary>
        internal static string OUTPUT_AWPPModifyTaskProperties {
            get {
                return ResourceManager.GetString("OUTPUT_AWPPModifyTaskProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_AWPPMoveTo".
        /// </summary>
        internal static string OUTPUT_AWPPMoveTo {
            get {
                return ResourceManager.GetString("OUTPUT_AWPPMoveTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_AWPPSimulateAllOpenPaths"; no simulation starts here.
        /// </summary>
        internal static string OUTPUT_AWPPSimulateAllOpenPaths {
            get {
                return ResourceManager.GetString("OUTPUT_AWPPSimulateAllOpenPaths", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "OUTPUT_Axis5CloseToSingulariityDuringMove" must be kept exactly as spelled for
        /// the lookup to find its entry.
        /// </summary>
        internal static string OUTPUT_Axis5CloseToSingulariityDuringMove {
            get {
                return ResourceManager.GetString("OUTPUT_Axis5CloseToSingulariityDuringMove", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_CaseLoaded".
        /// </summary>
        internal static string OUTPUT_CaseLoaded {
            get {
                return ResourceManager.GetString("OUTPUT_CaseLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_CheckRapidProgram" unchanged.
        /// </summary>
        internal static string OUTPUT_CheckRapidProgram {
            get {
                return ResourceManager.GetString("OUTPUT_CheckRapidProgram", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored text for "OUTPUT_CircPointNOTValid"; it does not test any point.
        /// </summary>
        internal static string OUTPUT_CircPointNOTValid {
            get {
                return ResourceManager.GetString("OUTPUT_CircPointNOTValid", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_CloseVA_WaitingTooLong"; no timing is measured here.
        /// </summary>
        internal static string OUTPUT_CloseVA_WaitingTooLong {
            get {
                return ResourceManager.GetString("OUTPUT_CloseVA_WaitingTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        /// OUTPUT_Controller and OUTPUT_ControllerNoIn are two keys; the shorter is not a prefix
        /// lookup.
        /// </summary>
        internal static string OUTPUT_Controller {
            get {
                return ResourceManager.GetString("OUTPUT_Controller", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_ControllerNoIn".
        /// </summary>
        internal static string OUTPUT_ControllerNoIn {
            get {
                return ResourceManager.GetString("OUTPUT_ControllerNoIn", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a separate entry from MSGBOX_ControllerInNonAutoMode, so the two can be worded
        /// differently.
        /// </summary>
        internal static string OUTPUT_ControllerNotInAutoMode {
            get {
                return ResourceManager.GetString("OUTPUT_ControllerNotInAutoMode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_CouldNotGetMastership".
        /// </summary>
        internal static string OUTPUT_CouldNotGetMastership {
            get {
                return ResourceManager.GetString("OUTPUT_CouldNotGetMastership", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_CouldNotGoToAuto", independent of
        /// MSG_NotAbleToSetTheControllerToAutoMode.
        /// </summary>
        internal static string OUTPUT_CouldNotGoToAuto {
            get {
                return ResourceManager.GetString("OUTPUT_CouldNotGoToAuto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_CreateAirInstruction"; creating anything is outside this getter.
        /// </summary>
        internal static string OUTPUT_CreateAirInstruction {
            get {
                return ResourceManager.GetString("OUTPUT_CreateAirInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "OUTPUT_CreateCopy".
        /// </summary>
        internal static string OUTPUT_CreateCopy {
            get {
                return ResourceManager.GetString("OUTPUT_CreateCopy", resourceCulture);
            }
        }
        
        /// <summary>
        /// OUTPUT_Created, CreatedData and CreatedInModule are three separate keys.
        /// </summary>
        internal static string OUTPUT_Created {
            get {
                return ResourceManager.GetString("OUTPUT_Created", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_CreatedData".
        /// </summary>
        internal static string OUTPUT_CreatedData {
            get {
                return ResourceManager.GetString("OUTPUT_CreatedData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_CreatedInModule"; the module name, if shown, is added by the
        /// caller.
        /// </summary>
        internal static string OUTPUT_CreatedInModule {
            get {
                return ResourceManager.GetString("OUTPUT_CreatedInModule", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_CreateDirectory"; no directory is touched.
        /// </summary>
        internal static string OUTPUT_CreateDirectory {
            get {
                return ResourceManager.GetString("OUTPUT_CreateDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_CreateGenericData".
        /// </summary>
        internal static string OUTPUT_CreateGenericData {
            get {
                return ResourceManager.GetString("OUTPUT_CreateGenericData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_CreateModule" as stored.
        /// </summary>
        internal static string OUTPUT_CreateModule {
            get {
                return ResourceManager.GetString("OUTPUT_CreateModule", resourceCulture);
            }
        }
        
        /// <summary>
        /// OUTPUT_CreationOf and OUTPUT_CreationOfProcCall are separate keys, each with its own
        /// lookup.
        /// </summary>
        internal static string OUTPUT_CreationOf {
            get {
                return ResourceManager.GetString("OUTPUT_CreationOf", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_CreationOfProcCall".
        /// </summary>
        internal static string OUTPUT_CreationOfProcCall {
            get {
                return ResourceManager.GetString("OUTPUT_CreationOfProcCall", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_DeleteFile"; no file is deleted by this property.
        /// </summary>
        internal static string OUTPUT_DeleteFile {
            get {
                return ResourceManager.GetString("OUTPUT_DeleteFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns stored text for "OUTPUT_DidNOTFindLicense".
        /// </summary>
        internal static string OUTPUT_DidNOTFindLicense {
            get {
                return ResourceManager.GetString("OUTPUT_DidNOTFindLicense", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a fixed message; the caller supplies which values were too close and decides
        /// that they were.
        /// </summary>
        internal static string OUTPUT_EnteredDataTooCloseToEachOther {
            get {
                return ResourceManager.GetString("OUTPUT_EnteredDataTooCloseToEachOther", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_FaceNormalParallelToPath"; no geometry is computed here.
        /// </summary>
        internal static string OUTPUT_FaceNormalParallelToPath {
            get {
                return ResourceManager.GetString("OUTPUT_FaceNormalParallelToPath", resourceCulture);
            }
        }
        
        /// <summary>
        /// OUTPUT_FAILED is its own key in capitals. It is not the prefix of the OUTPUT_Failed
        /// entries below, which are looked up separately.
        /// </summary>
        internal static string OUTPUT_FAILED {
            get {
                return ResourceManager.GetString("OUTPUT_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text for "OUTPUT_FailedToCopyFile".
        /// </summary>
        internal static string OUTPUT_FailedToCopyFile {
            get {
                return ResourceManager.GetString("OUTPUT_FailedToCopyFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "OUTPUT_FailedToEnableTask" under resourceCulture.
        /// </summary>
        internal static string OUTPUT_FailedToEnableTask {
            get {
                return ResourceManager.GetString("OUTPUT_FailedToEnableTask", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the stored wording for "OUTPUT_FailedToFindController".
        /// </summary>
        internal static string OUTPUT_FailedToFindController {
            get {
                return ResourceManager.GetString("OUTPUT_FailedToFindController", resourceCulture);
            }
        }
        
        /// <summary>
        /// OUTPUT_FailedToLoadDefaultProgram and OUTPUT_FailedToLoadPrograms are distinct entries.
        /// </summary>
        internal static string OUTPUT_FailedToLoadDefaultProgram {
            get {
                return ResourceManager.GetString("OUTPUT_FailedToLoadDefaultProgram", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "OUTPUT_FailedToLoadPrograms".
        /// </summary>
        internal static string OUTPUT_FailedToLoadPrograms {
            get {
                return ResourceManager.GetString("OUTPUT_FailedToLoadPrograms", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last entry here and follows the same pattern: one lookup of
        /// "OUTPUT_FailedToMoveObjectRobot", returned unchanged.
        /// </summary>
        internal static string OUTPUT_FailedToMoveObjectRobot {
            get {
                return ResourceManager.GetString("OUTPUT_FailedToMoveObjectRobot", resourceCulture);
            }
        }
    }
}
