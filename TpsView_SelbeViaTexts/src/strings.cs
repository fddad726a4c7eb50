/*
 * Supplies the program's display text by key name. Each static property passes its own key, with
 * an optional culture override, to one shared System.Resources.ResourceManager that reads
 * resources embedded in this assembly. The manager is built on first use by the ResourceManager
 * getter and kept in a static field, so every later property read reuses it. The culture field
 * starts null, and while it stays null each lookup follows the calling thread's UI culture. No
 * property caches its value, so a change to Culture takes effect on the next read.
 */
namespace TpsView_SelbeVia {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class strings {
        
        /// <summary>
        /// Holds the single manager shared by every property below. It is null until the first read
        /// of ResourceManager, and this class never resets it afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// The culture passed to every GetString call in this class. While it keeps its default of
        /// null, the manager resolves each lookup against CultureInfo.CurrentUICulture of whichever
        /// thread reads the property. Two threads with different UI cultures can therefore get
        /// different text for the same key. Because the field is static, a value set through
        /// Culture applies to all threads and all properties until it is set again.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so an instance carries no state and the empty constructor does
        /// nothing. The attribute only silences a code-analysis rule about private code that has no
        /// callers.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // Nothing is loaded until some property first needs a string, so a run that never
            // reads any text never opens the resources.
            get {
                // No lock guards this check. Two threads that arrive together while the field is
                // null can each build a manager, and the later assignment replaces the earlier
                // one. Each caller still returns the field afterwards, which is non-null in both
                // cases.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name plus the ".resources" suffix must match a manifest resource in
                    // the assembly that defines this class. Satellite assemblies for specific
                    // cultures are also located relative to this assembly. If the namespace or
                    // resource file is renamed without updating this literal, construction still
                    // succeeds, but the first GetString throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TpsView_SelbeVia.strings", typeof(strings).Assembly);
                    // The field is written only after construction finishes. If the constructor
                    // throws, the field stays null and the next read tries again.
                    resourceMan = temp;
                }
                // From the second call on, returning the cached manager is the only step this
                // getter takes.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns only what was last assigned here. A null result means lookups follow
                // each thread's UI culture; the getter does not report that thread culture itself.
                return resourceCulture;
            }
            set {
                // Affects only lookups made after this assignment; text that callers already read
                // and stored keeps its earlier language. Assigning null restores the per-thread
                // behavior.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every property from here on follows one pattern: the getter passes its key literal and
        /// resourceCulture to GetString and returns the result unchanged. The lookup walks the
        /// culture fallback chain. For example, with culture "de-AT" it tries the de-AT satellite,
        /// then de, then the neutral resources in the main assembly, and returns the first match.
        /// </summary>
        internal static string DIR_TABLE_MOD {
            get {
                return ResourceManager.GetString("DIR_TABLE_MOD", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal must equal the resource name exactly. GetString matches names
        /// case-sensitively unless the manager's IgnoreCase is switched on, and this class never
        /// switches it on.
        /// </summary>
        internal static string DIR_XML_FILE_TABLE_TEMPLATE {
            get {
                return ResourceManager.GetString("DIR_XML_FILE_TABLE_TEMPLATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the key is absent from every resource set on the fallback path, the result is null
        /// rather than an exception. A caller that uses this text as a format string for
        /// string.Format then gets ArgumentNullException, while plain concatenation just adds
        /// nothing.
        /// </summary>
        internal static string ERROR_GET_ACTIVE_TABLE_NAME {
            get {
                return ResourceManager.GetString("ERROR_GET_ACTIVE_TABLE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// GC_ACT1 and GC_ACT2 are independent keys, and nothing here looks them up by index. Code
        /// that needs the n-th entry has to choose the property itself.
        /// </summary>
        internal static string GC_ACT1 {
            get {
                return ResourceManager.GetString("GC_ACT1", resourceCulture);
            }
        }
        
        internal static string GC_ACT2 {
            get {
                return ResourceManager.GetString("GC_ACT2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LC_ACT series works the same way as the GC_ACT pair. Adding a fourth entry needs
        /// both a resource entry and a new property, because no getter builds key names from a
        /// number.
        /// </summary>
        internal static string LC_ACT1 {
            get {
                return ResourceManager.GetString("LC_ACT1", resourceCulture);
            }
        }
        
        internal static string LC_ACT2 {
            get {
                return ResourceManager.GetString("LC_ACT2", resourceCulture);
            }
        }
        
        internal static string LC_ACT3 {
            get {
                return ResourceManager.GetString("LC_ACT3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read goes through the shared manager, which keeps loaded resource sets per culture.
        /// A repeated read is therefore a lookup in memory rather than a fresh load from the
        /// assembly.
        /// </summary>
        internal static string TXT_BLOCK_DESC {
            get {
                return ResourceManager.GetString("TXT_BLOCK_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fallback happens per key. A culture whose satellite defines this key but not
        /// TXT_BLOCK_FRICDEACTIVE shows this one translated and the other from the neutral
        /// resources.
        /// </summary>
        internal static string TXT_BLOCK_FRICACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_FRICACTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read separately from its counterpart above. Nothing ties the two values together, so
        /// each can be edited or translated on its own.
        /// </summary>
        internal static string TXT_BLOCK_FRICDEACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_FRICDEACTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three TXT_BLOCK_ILC keys here are separate entries. A missing one yields null for
        /// that property only, while the others still resolve.
        /// </summary>
        internal static string TXT_BLOCK_ILCCONTINUE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_ILCCONTINUE", resourceCulture);
            }
        }
        
        internal static string TXT_BLOCK_ILCDEACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_ILCDEACTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The value is returned exactly as stored. No getter in this class trims, formats or
        /// validates the text.
        /// </summary>
        internal static string TXT_BLOCK_ILCINIT {
            get {
                return ResourceManager.GetString("TXT_BLOCK_ILCINIT", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_BLOCK_LASERACTIVE, like its DEACTIVE partner below, is resolved with the same
        /// resourceCulture as every other key, so both switch language together when Culture
        /// changes.
        /// </summary>
        internal static string TXT_BLOCK_LASERACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_LASERACTIVE", resourceCulture);
            }
        }
        
        internal static string TXT_BLOCK_LASERDEACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_LASERDEACTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup cost does not depend on the key's position in this class. The manager finds
        /// entries by name, not by order.
        /// </summary>
        internal static string TXT_BLOCK_PROCESSACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_PROCESSACTIVE", resourceCulture);
            }
        }
        
        internal static string TXT_BLOCK_PROCESSDEACTIVE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_PROCESSDEACTIVE", resourceCulture);
            }
        }
        
        /// <summary>
        /// If a culture's satellite defines this key with an empty value, the empty string is
        /// returned and the neutral value is not consulted. Fallback only happens when the key is
        /// absent.
        /// </summary>
        internal static string TXT_BLOCK_SELDESC {
            get {
                return ResourceManager.GetString("TXT_BLOCK_SELDESC", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal is spelled exactly as the property name. The resource entry must carry the
        /// same spelling for this lookup to find it.
        /// </summary>
        internal static string TXT_BLOCK_TILTE {
            get {
                return ResourceManager.GetString("TXT_BLOCK_TILTE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The button texts that follow come from the same shared manager and culture. Reading one
        /// does not load or cache the others at the property level.
        /// </summary>
        internal static string TXT_BUTTON_BLOCK {
            get {
                return ResourceManager.GetString("TXT_BUTTON_BLOCK", resourceCulture);
            }
        }
        
        internal static string TXT_BUTTON_SETUP {
            get {
                return ResourceManager.GetString("TXT_BUTTON_SETUP", resourceCulture);
            }
        }
        
        /// <summary>
        /// If a resource stored under this name is not a string, GetString throws
        /// InvalidOperationException instead of converting it.
        /// </summary>
        internal static string TXT_BUTTON_SHAPETUNING {
            get {
                return ResourceManager.GetString("TXT_BUTTON_SHAPETUNING", resourceCulture);
            }
        }
        
        internal static string TXT_BUTTON_TABLE {
            get {
                return ResourceManager.GetString("TXT_BUTTON_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This lookup uses resourceCulture as it stands at the moment of the call. Setting Culture
        /// just before a read is therefore enough to get that read in the chosen language.
        /// </summary>
        internal static string TXT_CALIB_CC_INFO {
            get {
                return ResourceManager.GetString("TXT_CALIB_CC_INFO", resourceCulture);
            }
        }
        
        internal static string TXT_CALIB_CC_WARNING {
            get {
                return ResourceManager.GetString("TXT_CALIB_CC_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_CALIB keys from here to TXT_CALIB_TOOL share a prefix, but to the manager the
        /// prefix is just part of the name string. No grouping or prefix search exists in this
        /// class.
        /// </summary>
        internal static string TXT_CALIB_ERRMAX {
            get {
                return ResourceManager.GetString("TXT_CALIB_ERRMAX", resourceCulture);
            }
        }
        
        internal static string TXT_CALIB_ERRMEAN {
            get {
                return ResourceManager.GetString("TXT_CALIB_ERRMEAN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming only the property leaves the key literal intact and the lookup still works.
        /// Renaming only the resource entry makes this getter return null.
        /// </summary>
        internal static string TXT_CALIB_LIST {
            get {
                return ResourceManager.GetString("TXT_CALIB_LIST", resourceCulture);
            }
        }
        
        internal static string TXT_CALIB_NEWWOBJ {
            get {
                return ResourceManager.GetString("TXT_CALIB_NEWWOBJ", resourceCulture);
            }
        }
        
        internal static string TXT_CALIB_OLDWOBJ {
            get {
                return ResourceManager.GetString("TXT_CALIB_OLDWOBJ", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing here checks whether the returned text contains format placeholders. Any mismatch
        /// with the arguments a caller supplies surfaces only when that caller formats it.
        /// </summary>
        internal static string TXT_CALIB_PTS {
            get {
                return ResourceManager.GetString("TXT_CALIB_PTS", resourceCulture);
            }
        }
        
        internal static string TXT_CALIB_RESULT {
            get {
                return ResourceManager.GetString("TXT_CALIB_RESULT", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null value from a missing key passes straight through to the caller, and no default
        /// text is substituted anywhere in this class.
        /// </summary>
        internal static string TXT_CALIB_RESULT_DETAILS {
            get {
                return ResourceManager.GetString("TXT_CALIB_RESULT_DETAILS", resourceCulture);
            }
        }
        
        internal static string TXT_CALIB_TOOL {
            get {
                return ResourceManager.GetString("TXT_CALIB_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The message text is fetched on demand, so an error path that reads it after Culture has
        /// changed reports in the new language.
        /// </summary>
        internal static string TXT_CALL_ROUTINE_FAILED {
            get {
                return ResourceManager.GetString("TXT_CALL_ROUTINE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        /// A caption read once and stored by a window does not update by itself when Culture
        /// changes. Only a fresh read of this property picks up the new culture.
        /// </summary>
        internal static string TXT_CAPTION_MAIN {
            get {
                return ResourceManager.GetString("TXT_CAPTION_MAIN", resourceCulture);
            }
        }
        
        internal static string TXT_CAPTION_SHAPETUNE {
            get {
                return ResourceManager.GetString("TXT_CAPTION_SHAPETUNE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_CLEARLOG_HOME and TXT_CLEARLOG_TEMP are two distinct keys with no shared lookup. The
        /// manager resolves each through its own fallback walk.
        /// </summary>
        internal static string TXT_CLEARLOG_HOME {
            get {
                return ResourceManager.GetString("TXT_CLEARLOG_HOME", resourceCulture);
            }
        }
        
        internal static string TXT_CLEARLOG_TEMP {
            get {
                return ResourceManager.GetString("TXT_CLEARLOG_TEMP", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the neutral resources themselves cannot be found in the assembly, this read throws
        /// MissingManifestResourceException rather than returning null. Null is returned only when
        /// the resources load but lack the key.
        /// </summary>
        internal static string TXT_ERR_READCUTPAM {
            get {
                return ResourceManager.GetString("TXT_ERR_READCUTPAM", resourceCulture);
            }
        }
        
        internal static string TXT_ERRMSG_COPYERR {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_COPYERR", resourceCulture);
            }
        }
        
        /// <summary>
        /// A resource set that satellite lookup fails to find is skipped, and the walk continues
        /// toward the neutral resources, so a missing satellite assembly does not stop this read.
        /// </summary>
        internal static string TXT_ERRMSG_FILENOEXIST {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_FILENOEXIST", resourceCulture);
            }
        }
        
        internal static string TXT_ERRMSG_NOCREATETIME {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_NOCREATETIME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this one has no side effects beyond the first-use creation of
        /// the shared manager. Reading it any number of times in any order gives the same value for
        /// a given culture.
        /// </summary>
        internal static string TXT_ERRMSG_NODEFINE {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_NODEFINE", resourceCulture);
            }
        }
        
        internal static string TXT_ERRMSG_NOEDITOR {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_NOEDITOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_ERRMSG keys from here to TXT_ERRMSG_WRONGCW differ only in their literal. A
        /// copy-and-paste mistake in a literal would silently return a different message, because
        /// no check ties the literal to the property name.
        /// </summary>
        internal static string TXT_ERRMSG_READCWMODE {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_READCWMODE", resourceCulture);
            }
        }
        
        internal static string TXT_ERRMSG_WRONGCW {
            get {
                return ResourceManager.GetString("TXT_ERRMSG_WRONGCW", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five TXT_ERRORTYPE keys are looked up one at a time. There is no enumeration over
        /// them, so code that shows all of them must read each property in turn.
        /// </summary>
        internal static string TXT_ERRORTYPE_CMDPARSEFAIL {
            get {
                return ResourceManager.GetString("TXT_ERRORTYPE_CMDPARSEFAIL", resourceCulture);
            }
        }
        
        internal static string TXT_ERRORTYPE_CONFLICTFAIL {
            get {
                return ResourceManager.GetString("TXT_ERRORTYPE_CONFLICTFAIL", resourceCulture);
            }
        }
        
        internal static string TXT_ERRORTYPE_MIDLAYERFAIL {
            get {
                return ResourceManager.GetString("TXT_ERRORTYPE_MIDLAYERFAIL", resourceCulture);
            }
        }
        
        internal static string TXT_ERRORTYPE_PGMLINES {
            get {
                return ResourceManager.GetString("TXT_ERRORTYPE_PGMLINES", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result depends only on the key and the effective culture, with no input from the
        /// caller.
        /// </summary>
        internal static string TXT_ERRORTYPE_SHAPEPARSEFAIL {
            get {
                return ResourceManager.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is looked up fresh on each read, with no per-property field to invalidate after
        /// a culture change.
        /// </summary>
        internal static string TXT_FRIC_PARAM_SETTING {
            get {
                return ResourceManager.GetString("TXT_FRIC_PARAM_SETTING", resourceCulture);
            }
        }
        
        internal static string TXT_ID_SHAPETYPE {
            get {
                return ResourceManager.GetString("TXT_ID_SHAPETYPE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_ITEM_CIRCLECENTER and TXT_ITEM_SINGLE are independent entries. A satellite may
        /// supply either, both or neither, and each falls back on its own.
        /// </summary>
        internal static string TXT_ITEM_CIRCLECENTER {
            get {
                return ResourceManager.GetString("TXT_ITEM_CIRCLECENTER", resourceCulture);
            }
        }
        
        internal static string TXT_ITEM_SINGLE {
            get {
                return ResourceManager.GetString("TXT_ITEM_SINGLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_MAX_FRIC_LEVEL here and TXT_MIN_FRIC_LEVEL further down are not adjacent in this
        /// class, but they resolve identically through the shared manager.
        /// </summary>
        internal static string TXT_MAX_FRIC_LEVEL {
            get {
                return ResourceManager.GetString("TXT_MAX_FRIC_LEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_MENU keys from here to TXT_MENU_SETTINGS are each read by name. Whitespace or
        /// accelerator characters stored in an entry come back untouched.
        /// </summary>
        internal static string TXT_MENU_ADVANCED {
            get {
                return ResourceManager.GetString("TXT_MENU_ADVANCED", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_APPLY {
            get {
                return ResourceManager.GetString("TXT_MENU_APPLY", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_BACK {
            get {
                return ResourceManager.GetString("TXT_MENU_BACK", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_CALC {
            get {
                return ResourceManager.GetString("TXT_MENU_CALC", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString is called with an explicit culture argument. When that argument is null, the
        /// library substitutes the thread's UI culture at this moment, not the one in force when
        /// the manager was created.
        /// </summary>
        internal static string TXT_MENU_CANCEL {
            get {
                return ResourceManager.GetString("TXT_MENU_CANCEL", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_CLEARLOG {
            get {
                return ResourceManager.GetString("TXT_MENU_CLEARLOG", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_DETAIL {
            get {
                return ResourceManager.GetString("TXT_MENU_DETAIL", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_GOTO {
            get {
                return ResourceManager.GetString("TXT_MENU_GOTO", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_LOG {
            get {
                return ResourceManager.GetString("TXT_MENU_LOG", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LOGDISABLE and LOGENABLE entries are separate keys, so the program can show either
        /// one without this class tracking any log state.
        /// </summary>
        internal static string TXT_MENU_LOGDISABLE {
            get {
                return ResourceManager.GetString("TXT_MENU_LOGDISABLE", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_LOGENABLE {
            get {
                return ResourceManager.GetString("TXT_MENU_LOGENABLE", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_MODIFYPT {
            get {
                return ResourceManager.GetString("TXT_MENU_MODIFYPT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned string is whatever the resource set holds. This class keeps no copy, so
        /// callers cannot change the stored text through the value they receive.
        /// </summary>
        internal static string TXT_MENU_OK {
            get {
                return ResourceManager.GetString("TXT_MENU_OK", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_REFRESH {
            get {
                return ResourceManager.GetString("TXT_MENU_REFRESH", resourceCulture);
            }
        }
        
        /// <summary>
        /// Translations for this key live only in the resource files. No code here overrides or
        /// post-processes them.
        /// </summary>
        internal static string TXT_MENU_RESETPATHMEM {
            get {
                return ResourceManager.GetString("TXT_MENU_RESETPATHMEM", resourceCulture);
            }
        }
        
        internal static string TXT_MENU_SETTINGS {
            get {
                return ResourceManager.GetString("TXT_MENU_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mirrors TXT_MAX_FRIC_LEVEL: a different key with the same lookup path and the same
        /// null-on-absence behavior.
        /// </summary>
        internal static string TXT_MIN_FRIC_LEVEL {
            get {
                return ResourceManager.GetString("TXT_MIN_FRIC_LEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_MSGCAPTION keys down to TXT_MSGCAPTION_WARNING are resolved independently. A
        /// caption missing in one culture does not affect the others.
        /// </summary>
        internal static string TXT_MSGCAPTION_ERROR {
            get {
                return ResourceManager.GetString("TXT_MSGCAPTION_ERROR", resourceCulture);
            }
        }
        
        internal static string TXT_MSGCAPTION_EXCEPTION {
            get {
                return ResourceManager.GetString("TXT_MSGCAPTION_EXCEPTION", resourceCulture);
            }
        }
        
        internal static string TXT_MSGCAPTION_INFO {
            get {
                return ResourceManager.GetString("TXT_MSGCAPTION_INFO", resourceCulture);
            }
        }
        
        internal static string TXT_MSGCAPTION_PROMPT {
            get {
                return ResourceManager.GetString("TXT_MSGCAPTION_PROMPT", resourceCulture);
            }
        }
        
        internal static string TXT_MSGCAPTION_WARNING {
            get {
                return ResourceManager.GetString("TXT_MSGCAPTION_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        /// A fallback to the neutral resources is silent. The caller cannot tell from the returned
        /// string whether it came from a satellite or from the main assembly.
        /// </summary>
        internal static string TXT_NOTMANUALMODE {
            get {
                return ResourceManager.GetString("TXT_NOTMANUALMODE", resourceCulture);
            }
        }
        
        internal static string TXT_PGMRUNNING {
            get {
                return ResourceManager.GetString("TXT_PGMRUNNING", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_RULE_LARGE_SHAPE, TXT_RULE_SHAPE_TYPE and TXT_RULE_SMALL_SHAPE are looked up by
        /// their full names. Nothing relates them beyond their shared prefix.
        /// </summary>
        internal static string TXT_RULE_LARGE_SHAPE {
            get {
                return ResourceManager.GetString("TXT_RULE_LARGE_SHAPE", resourceCulture);
            }
        }
        
        internal static string TXT_RULE_SHAPE_TYPE {
            get {
                return ResourceManager.GetString("TXT_RULE_SHAPE_TYPE", resourceCulture);
            }
        }
        
        internal static string TXT_RULE_SMALL_SHAPE {
            get {
                return ResourceManager.GetString("TXT_RULE_SMALL_SHAPE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Concurrent reads of different properties share one manager, whose GetString can be
        /// called from several threads.
        /// </summary>
        internal static string TXT_SETUP_EQUIPDLLDEFINE {
            get {
                return ResourceManager.GetString("TXT_SETUP_EQUIPDLLDEFINE", resourceCulture);
            }
        }
        
        internal static string TXT_SETUP_NOUSERAPP {
            get {
                return ResourceManager.GetString("TXT_SETUP_NOUSERAPP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_TABLE keys from here to TXT_TABLE_VALUE are separate entries. Adding a table
        /// label requires a resource entry and a matching getter with the same literal.
        /// </summary>
        internal static string TXT_TABLE_ACTIVE {
            get {
                return ResourceManager.GetString("TXT_TABLE_ACTIVE", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_BACK {
            get {
                return ResourceManager.GetString("TXT_TABLE_BACK", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_CANCEL {
            get {
                return ResourceManager.GetString("TXT_TABLE_CANCEL", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_CLOSE {
            get {
                return ResourceManager.GetString("TXT_TABLE_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup is the same as for every other key. The manager searches each resource set by
        /// exact name, case included.
        /// </summary>
        internal static string TXT_TABLE_EDIT {
            get {
                return ResourceManager.GetString("TXT_TABLE_EDIT", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_GROUPNAME {
            get {
                return ResourceManager.GetString("TXT_TABLE_GROUPNAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TABLE_OK is a different key from TXT_MENU_OK above. The two may hold different text,
        /// and changing one resource entry leaves the other unchanged.
        /// </summary>
        internal static string TXT_TABLE_OK {
            get {
                return ResourceManager.GetString("TXT_TABLE_OK", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_PARAM {
            get {
                return ResourceManager.GetString("TXT_TABLE_PARAM", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_PARAMNAME {
            get {
                return ResourceManager.GetString("TXT_TABLE_PARAMNAME", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_RULE {
            get {
                return ResourceManager.GetString("TXT_TABLE_RULE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TABLE_SAVE and TXT_TABLE_SAVEAS are distinct names, and one is not a prefix match
        /// for the other. The manager requires the whole name to match.
        /// </summary>
        internal static string TXT_TABLE_SAVE {
            get {
                return ResourceManager.GetString("TXT_TABLE_SAVE", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_SAVEAS {
            get {
                return ResourceManager.GetString("TXT_TABLE_SAVEAS", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_TABLE {
            get {
                return ResourceManager.GetString("TXT_TABLE_TABLE", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_TABLELIST {
            get {
                return ResourceManager.GetString("TXT_TABLE_TABLELIST", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null result here, as anywhere in this class, means the key was not found under the
        /// effective culture or any of its parents.
        /// </summary>
        internal static string TXT_TABLE_TABLENAME {
            get {
                return ResourceManager.GetString("TXT_TABLE_TABLENAME", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_TYPE {
            get {
                return ResourceManager.GetString("TXT_TABLE_TYPE", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_UNDO {
            get {
                return ResourceManager.GetString("TXT_TABLE_UNDO", resourceCulture);
            }
        }
        
        internal static string TXT_TABLE_VALUE {
            get {
                return ResourceManager.GetString("TXT_TABLE_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_TUNE keys that run to TXT_TUNE_ZFRAMEDEFINE form the largest group in this
        /// class. Each is resolved on its own and none depends on another having been read first.
        /// </summary>
        internal static string TXT_TUNE_ARRAYFRAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_ARRAYFRAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_BTN_PARTUNE {
            get {
                return ResourceManager.GetString("TXT_TUNE_BTN_PARTUNE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_CAD {
            get {
                return ResourceManager.GetString("TXT_TUNE_CAD", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_CADSHAPE {
            get {
                return ResourceManager.GetString("TXT_TUNE_CADSHAPE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_CIRCLE {
            get {
                return ResourceManager.GetString("TXT_TUNE_CIRCLE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_CONFLICT {
            get {
                return ResourceManager.GetString("TXT_TUNE_CONFLICT", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_CONSTFRAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_CONSTFRAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_CURID {
            get {
                return ResourceManager.GetString("TXT_TUNE_CURID", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DEFINEFRAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_DEFINEFRAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DEFINESCOPE {
            get {
                return ResourceManager.GetString("TXT_TUNE_DEFINESCOPE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TUNE_DEFVECTX and TXT_TUNE_DEFVECTZ are two literal keys, with no key for any other
        /// letter in this class.
        /// </summary>
        internal static string TXT_TUNE_DEFVECTX {
            get {
                return ResourceManager.GetString("TXT_TUNE_DEFVECTX", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DEFVECTZ {
            get {
                return ResourceManager.GetString("TXT_TUNE_DEFVECTZ", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DESCCFD {
            get {
                return ResourceManager.GetString("TXT_TUNE_DESCCFD", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DESCSELPAR {
            get {
                return ResourceManager.GetString("TXT_TUNE_DESCSELPAR", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DESCTOOL {
            get {
                return ResourceManager.GetString("TXT_TUNE_DESCTOOL", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DESCWOBJ {
            get {
                return ResourceManager.GetString("TXT_TUNE_DESCWOBJ", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_DIAMETER {
            get {
                return ResourceManager.GetString("TXT_TUNE_DIAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TUNE_FD_AX1 through TXT_TUNE_FD_AX6 are six fixed keys. No code builds these names
        /// from a number, so a seventh would need its own resource entry and property.
        /// </summary>
        internal static string TXT_TUNE_FD_AX1 {
            get {
                return ResourceManager.GetString("TXT_TUNE_FD_AX1", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FD_AX2 {
            get {
                return ResourceManager.GetString("TXT_TUNE_FD_AX2", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FD_AX3 {
            get {
                return ResourceManager.GetString("TXT_TUNE_FD_AX3", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FD_AX4 {
            get {
                return ResourceManager.GetString("TXT_TUNE_FD_AX4", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FD_AX5 {
            get {
                return ResourceManager.GetString("TXT_TUNE_FD_AX5", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FD_AX6 {
            get {
                return ResourceManager.GetString("TXT_TUNE_FD_AX6", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FRAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_FRAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_FRAMEDEFINE {
            get {
                return ResourceManager.GetString("TXT_TUNE_FRAMEDEFINE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text comes back as stored. Nothing here parses it or converts it to a number.
        /// </summary>
        internal static string TXT_TUNE_HEX {
            get {
                return ResourceManager.GetString("TXT_TUNE_HEX", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_IDERR {
            get {
                return ResourceManager.GetString("TXT_TUNE_IDERR", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_IDNAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_IDNAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_ILC {
            get {
                return ResourceManager.GetString("TXT_TUNE_ILC", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_LABELFRAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_LABELFRAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_LABELOFFS {
            get {
                return ResourceManager.GetString("TXT_TUNE_LABELOFFS", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_LABELTUNE {
            get {
                return ResourceManager.GetString("TXT_TUNE_LABELTUNE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TUNE_LVP0 and TXT_TUNE_LVP1 are separate literals, resolved the same way as
        /// TXT_TUNE_LVPOINT and TXT_TUNE_LVSTATUS that follow.
        /// </summary>
        internal static string TXT_TUNE_LVP0 {
            get {
                return ResourceManager.GetString("TXT_TUNE_LVP0", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_LVP1 {
            get {
                return ResourceManager.GetString("TXT_TUNE_LVP1", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_LVPOINT {
            get {
                return ResourceManager.GetString("TXT_TUNE_LVPOINT", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_LVSTATUS {
            get {
                return ResourceManager.GetString("TXT_TUNE_LVSTATUS", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_MODIFIED {
            get {
                return ResourceManager.GetString("TXT_TUNE_MODIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TUNE_NEGDEV and TXT_TUNE_POSDEV are looked up independently. A culture may translate
        /// one and fall back to neutral text for the other.
        /// </summary>
        internal static string TXT_TUNE_NEGDEV {
            get {
                return ResourceManager.GetString("TXT_TUNE_NEGDEV", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_NOEXIST {
            get {
                return ResourceManager.GetString("TXT_TUNE_NOEXIST", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_NOTCP {
            get {
                return ResourceManager.GetString("TXT_TUNE_NOTCP", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_POSDEV {
            get {
                return ResourceManager.GetString("TXT_TUNE_POSDEV", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_PROCESSNAME {
            get {
                return ResourceManager.GetString("TXT_TUNE_PROCESSNAME", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_PTSTATUS {
            get {
                return ResourceManager.GetString("TXT_TUNE_PTSTATUS", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_RADIUS {
            get {
                return ResourceManager.GetString("TXT_TUNE_RADIUS", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_READERR {
            get {
                return ResourceManager.GetString("TXT_TUNE_READERR", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_RECT {
            get {
                return ResourceManager.GetString("TXT_TUNE_RECT", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_REFERUNKNOWN {
            get {
                return ResourceManager.GetString("TXT_TUNE_REFERUNKNOWN", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_TUNE_RESULT keys resolve through the same culture as the rest. Mixed-language
        /// output can appear only if some of them are missing in the chosen culture and fall back.
        /// </summary>
        internal static string TXT_TUNE_RESULT_DATE {
            get {
                return ResourceManager.GetString("TXT_TUNE_RESULT_DATE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_RESULT_FD {
            get {
                return ResourceManager.GetString("TXT_TUNE_RESULT_FD", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_RESULT_ILC {
            get {
                return ResourceManager.GetString("TXT_TUNE_RESULT_ILC", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_RESULT_TIME {
            get {
                return ResourceManager.GetString("TXT_TUNE_RESULT_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four TXT_TUNE_ROW keys from here to TXT_TUNE_ROWSHAPE are plain lookups. Their order
        /// in this class carries no meaning to the manager.
        /// </summary>
        internal static string TXT_TUNE_ROWFRCL {
            get {
                return ResourceManager.GetString("TXT_TUNE_ROWFRCL", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_ROWID {
            get {
                return ResourceManager.GetString("TXT_TUNE_ROWID", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_ROWILC {
            get {
                return ResourceManager.GetString("TXT_TUNE_ROWILC", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_ROWSHAPE {
            get {
                return ResourceManager.GetString("TXT_TUNE_ROWSHAPE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SAMEPOINTS {
            get {
                return ResourceManager.GetString("TXT_TUNE_SAMEPOINTS", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SELSHAPEOFFSET {
            get {
                return ResourceManager.GetString("TXT_TUNE_SELSHAPEOFFSET", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SELSHAPEPAR {
            get {
                return ResourceManager.GetString("TXT_TUNE_SELSHAPEPAR", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_TUNE_SET keys that follow are each fetched by exact name. A mismatch between
        /// literal and resource name yields null only for that property.
        /// </summary>
        internal static string TXT_TUNE_SET_CWMODE {
            get {
                return ResourceManager.GetString("TXT_TUNE_SET_CWMODE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SET_MODULE {
            get {
                return ResourceManager.GetString("TXT_TUNE_SET_MODULE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SET_SCOPE {
            get {
                return ResourceManager.GetString("TXT_TUNE_SET_SCOPE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SET_TASK {
            get {
                return ResourceManager.GetString("TXT_TUNE_SET_TASK", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SHAPETYPE {
            get {
                return ResourceManager.GetString("TXT_TUNE_SHAPETYPE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_SLOT {
            get {
                return ResourceManager.GetString("TXT_TUNE_SLOT", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_TRANS {
            get {
                return ResourceManager.GetString("TXT_TUNE_TRANS", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_TUNESTATE {
            get {
                return ResourceManager.GetString("TXT_TUNE_TUNESTATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TXT_TUNE_UNKNOWERR is looked up by the literal exactly as written, so the resource entry
        /// must use the same spelling.
        /// </summary>
        internal static string TXT_TUNE_UNKNOWERR {
            get {
                return ResourceManager.GetString("TXT_TUNE_UNKNOWERR", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_WRONGTCP {
            get {
                return ResourceManager.GetString("TXT_TUNE_WRONGTCP", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with every literal here, the resource entry must use the identical spelling for this
        /// read to succeed.
        /// </summary>
        internal static string TXT_TUNE_WRONWOBJ {
            get {
                return ResourceManager.GetString("TXT_TUNE_WRONWOBJ", resourceCulture);
            }
        }
        
        internal static string TXT_TUNE_ZFRAMEDEFINE {
            get {
                return ResourceManager.GetString("TXT_TUNE_ZFRAMEDEFINE", resourceCulture);
            }
        }
        
        internal static string TXT_TUNING_VALUE {
            get {
                return ResourceManager.GetString("TXT_TUNING_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TXT_UNICODEMSG keys down to TXT_UNICODEMSG_LENGTH are stored and returned as .NET
        /// strings. Any characters in them reach the caller as held in the resource file.
        /// </summary>
        internal static string TXT_UNICODEMSG_BTN_CONT {
            get {
                return ResourceManager.GetString("TXT_UNICODEMSG_BTN_CONT", resourceCulture);
            }
        }
        
        internal static string TXT_UNICODEMSG_BTN_OK {
            get {
                return ResourceManager.GetString("TXT_UNICODEMSG_BTN_OK", resourceCulture);
            }
        }
        
        internal static string TXT_UNICODEMSG_HEAD_PROCESSSTART {
            get {
                return ResourceManager.GetString("TXT_UNICODEMSG_HEAD_PROCESSSTART", resourceCulture);
            }
        }
        
        internal static string TXT_UNICODEMSG_HEAD_RESTARTCUT {
            get {
                return ResourceManager.GetString("TXT_UNICODEMSG_HEAD_RESTARTCUT", resourceCulture);
            }
        }
        
        internal static string TXT_UNICODEMSG_LENGTH {
            get {
                return ResourceManager.GetString("TXT_UNICODEMSG_LENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read from the resources like any other text, so a culture-specific satellite can supply
        /// its own value for this key.
        /// </summary>
        internal static string TXT_VERSION {
            get {
                return ResourceManager.GetString("TXT_VERSION", resourceCulture);
            }
        }
        
        internal static string TXT_WARNMSG_NOMOD {
            get {
                return ResourceManager.GetString("TXT_WARNMSG_NOMOD", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString never throws for a missing key once the resources are found; it returns null,
        /// so callers showing this warning must tolerate that.
        /// </summary>
        internal static string WARNING_GROUPNUM_TOO_BIG {
            get {
                return ResourceManager.GetString("WARNING_GROUPNUM_TOO_BIG", resourceCulture);
            }
        }
        
        internal static string WARNING_SELECTED_NO_TABLE {
            get {
                return ResourceManager.GetString("WARNING_SELECTED_NO_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The value comes from the resource table and is resolved with the same culture rules as
        /// the display text, so a satellite could hold a different value for this key than the
        /// neutral resources.
        /// </summary>
        internal static string XML_FILE_RULE {
            get {
                return ResourceManager.GetString("XML_FILE_RULE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last of the getters. It behaves like XML_FILE_RULE, and like DIR_XML_FILE_TABLE_TEMPLATE
        /// near the top it is a separate key with its own entry.
        /// </summary>
        internal static string XML_FILE_TABLE_TEMPLATE {
            get {
                return ResourceManager.GetString("XML_FILE_TABLE_TEMPLATE", resourceCulture);
            }
        }
    }
}
