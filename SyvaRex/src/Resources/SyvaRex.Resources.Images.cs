/*
 * Exposes images, one icon and one byte array embedded in the assembly as typed static properties,
 * all backed by one shared ResourceManager. Each property getter asks that manager for an object
 * by a fixed key string, passes the shared culture field, and casts the result to the property's
 * declared type. The manager is built the first time the ResourceManager getter is read, and every
 * property goes through that getter, so no setup call is needed before reading a property. Setting
 * Culture changes the culture used by every later lookup across all properties, because the field
 * is static and shared.
 */
namespace SyvaRex.Resources {
    /// <summary>
    /// Holds no instance state and every member is static, so callers use the type name directly
    /// and the internal constructor has no work to do.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        /// <summary>
        /// Cached manager, null until the ResourceManager getter runs for the first time; after
        /// that it stays set for the life of the process, because no other code in the class writes
        /// it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetObject call. It starts as null, and a null culture makes
        /// ResourceManager use the current thread's UI culture at the time of each individual
        /// lookup, so different threads can get different variants.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is empty and nothing in the class creates an instance; the attribute
        /// suppresses the CA1811 analysis warning about private code that is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        /// <summary>
        /// Marked as advanced so editors hide it from default completion lists, though any internal
        /// caller can still use it for a lookup not covered by a typed property, such as a key
        /// built at run time.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation: the first read finds null and builds the manager, and every later
                // read skips this block and returns the same instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded resources in the
                    // assembly that holds this type. If nothing matches, construction still
                    // succeeds and the failure surfaces later, as a
                    // MissingManifestResourceException from the first GetObject call.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SyvaRex.Resources.Images", typeof(Images).Assembly);
                    // The manager is built in the local first and only then stored in the shared
                    // field.
                    resourceMan = temp;
                }
                // Every typed property below goes through this getter, so the first property read
                // of any kind triggers creation.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Lets callers pin all lookups to one culture; the value is not checked here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns whatever was last assigned, including null when nothing was set.
                return resourceCulture;
            }
            set {
                // Takes effect on the next property read only; objects already returned keep the
                // culture they were loaded with, and assigning null goes back to following the
                // current UI culture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The getters below all share one pattern: look up by a literal key, then cast. If the key
        /// is absent from every culture in the fallback chain, GetObject returns null and the cast
        /// passes null through, so callers get null rather than an exception.
        /// </summary>
        internal static System.Drawing.Bitmap About {
            get {
                // With resourceCulture null and a UI culture of fr-FR, this lookup checks fr-FR,
                // then fr, then the neutral resources, and returns the first match it finds.
                object obj = ResourceManager.GetObject("About", resourceCulture);
                // A direct cast rather than as: if the object stored under this key is not a
                // Bitmap, this line throws InvalidCastException instead of returning null.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// First of the keys that begin with Add. This class caches no returned objects, so reading
        /// the same property twice makes two separate GetObject calls.
        /// </summary>
        internal static System.Drawing.Bitmap AddAction {
            get {
                object obj = ResourceManager.GetObject("AddAction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddFilter {
            get {
                object obj = ResourceManager.GetObject("AddFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddInboundServer {
            get {
                object obj = ResourceManager.GetObject("AddInboundServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddMail {
            get {
                object obj = ResourceManager.GetObject("AddMail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddMailBox {
            get {
                object obj = ResourceManager.GetObject("AddMailBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key spells OutBound with a capital B, unlike the TreeOutboundServer keys further
        /// down; each literal must match its stored name exactly.
        /// </summary>
        internal static System.Drawing.Bitmap AddOutBound {
            get {
                object obj = ResourceManager.GetObject("AddOutBound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddSchedulerTask {
            get {
                object obj = ResourceManager.GetObject("AddSchedulerTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddServer {
            get {
                object obj = ResourceManager.GetObject("AddServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AddTask {
            get {
                object obj = ResourceManager.GetObject("AddTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// CheckMailBox and CheckMailBoxes are separate keys that differ only by the trailing es,
        /// so each needs its own stored image.
        /// </summary>
        internal static System.Drawing.Bitmap CheckMailBox {
            get {
                object obj = ResourceManager.GetObject("CheckMailBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckMailBoxes {
            get {
                object obj = ResourceManager.GetObject("CheckMailBoxes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// First of the Delete keys, which mirror most of the Add keys one for one, though each is
        /// still an independent lookup.
        /// </summary>
        internal static System.Drawing.Bitmap DeleteAction {
            get {
                object obj = ResourceManager.GetObject("DeleteAction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteFilter {
            get {
                object obj = ResourceManager.GetObject("DeleteFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteInboundServer {
            get {
                object obj = ResourceManager.GetObject("DeleteInboundServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteMailBox {
            get {
                object obj = ResourceManager.GetObject("DeleteMailBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteOutBound {
            get {
                object obj = ResourceManager.GetObject("DeleteOutBound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteServer {
            get {
                object obj = ResourceManager.GetObject("DeleteServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteTask {
            get {
                object obj = ResourceManager.GetObject("DeleteTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// DuplicateMailBox is singular while DuplicateTasks is plural; the property names follow
        /// the key strings exactly.
        /// </summary>
        internal static System.Drawing.Bitmap DuplicateMailBox {
            get {
                object obj = ResourceManager.GetObject("DuplicateMailBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DuplicateTasks {
            get {
                object obj = ResourceManager.GetObject("DuplicateTasks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// First of the Edit keys; EditTasks is plural while the other Edit keys are singular.
        /// </summary>
        internal static System.Drawing.Bitmap EditAction {
            get {
                object obj = ResourceManager.GetObject("EditAction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditEmail {
            get {
                object obj = ResourceManager.GetObject("EditEmail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditFilter {
            get {
                object obj = ResourceManager.GetObject("EditFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditInboundServer {
            get {
                object obj = ResourceManager.GetObject("EditInboundServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditMailBox {
            get {
                object obj = ResourceManager.GetObject("EditMailBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditOutBound {
            get {
                object obj = ResourceManager.GetObject("EditOutBound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditSchedulerTask {
            get {
                object obj = ResourceManager.GetObject("EditSchedulerTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditServer {
            get {
                object obj = ResourceManager.GetObject("EditServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditTasks {
            get {
                object obj = ResourceManager.GetObject("EditTasks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Same lookup and cast as the other Bitmap properties; a missing key gives null.
        /// </summary>
        internal static System.Drawing.Bitmap Exit {
            get {
                object obj = ResourceManager.GetObject("Exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Inbound {
            get {
                object obj = ResourceManager.GetObject("Inbound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NewProject {
            get {
                object obj = ResourceManager.GetObject("NewProject", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OutBoundMail {
            get {
                object obj = ResourceManager.GetObject("OutBoundMail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key is all lower case. Lookups are case-sensitive unless IgnoreCase is set on the
        /// manager, which this class never does, so a stored name of Reload would not match and
        /// this getter would return null.
        /// </summary>
        internal static System.Drawing.Bitmap reload {
            get {
                object obj = ResourceManager.GetObject("reload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// RemoveEmail and RemoveSchedulerTask use Remove where other groups use Delete; the key
        /// strings differ accordingly.
        /// </summary>
        internal static System.Drawing.Bitmap RemoveEmail {
            get {
                object obj = ResourceManager.GetObject("RemoveEmail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RemoveSchedulerTask {
            get {
                object obj = ResourceManager.GetObject("RemoveSchedulerTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Reports {
            get {
                object obj = ResourceManager.GetObject("Reports", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveAs {
            get {
                object obj = ResourceManager.GetObject("SaveAs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Scheduler {
            get {
                object obj = ResourceManager.GetObject("Scheduler", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SchedulerStart {
            get {
                object obj = ResourceManager.GetObject("SchedulerStart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SchedulerStop {
            get {
                object obj = ResourceManager.GetObject("SchedulerStop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key includes the trailing digit, so a stored image named Settings without it would
        /// not match this property.
        /// </summary>
        internal static System.Drawing.Bitmap Settings1 {
            get {
                object obj = ResourceManager.GetObject("Settings1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The only member typed as Icon; the cast requires an Icon under this key, and a caller
        /// that needs a Bitmap must convert it, for example with ToBitmap.
        /// </summary>
        internal static System.Drawing.Icon Shield {
            get {
                object obj = ResourceManager.GetObject("Shield", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// The only member that returns raw bytes; nothing here decodes or checks them, so
        /// interpreting the content is left entirely to the caller.
        /// </summary>
        internal static byte[] transmit_between_computers {
            get {
                object obj = ResourceManager.GetObject("transmit_between_computers", resourceCulture);
                // Casting to byte[] means any other stored type under this key throws
                // InvalidCastException, while an absent key yields null.
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        /// First of the Tree keys, many in enabled and disabled pairs. The suffix varies between
        /// Disabled and Disable across pairs, as TreeActionDisabled against TreeFilterDisable
        /// shows, so callers must use the exact property name.
        /// </summary>
        internal static System.Drawing.Bitmap TreeAction {
            get {
                object obj = ResourceManager.GetObject("TreeAction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Paired with TreeAction by name only; no code here links the two, so choosing between
        /// them is up to the caller.
        /// </summary>
        internal static System.Drawing.Bitmap TreeActionDisabled {
            get {
                object obj = ResourceManager.GetObject("TreeActionDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeActions {
            get {
                object obj = ResourceManager.GetObject("TreeActions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Plural form of the disabled action key, separate from the singular TreeActionDisabled.
        /// </summary>
        internal static System.Drawing.Bitmap TreeActionsDisabled {
            get {
                object obj = ResourceManager.GetObject("TreeActionsDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeBoxShot {
            get {
                object obj = ResourceManager.GetObject("TreeBoxShot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeEmail {
            get {
                object obj = ResourceManager.GetObject("TreeEmail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeEmails {
            get {
                object obj = ResourceManager.GetObject("TreeEmails", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeFilter {
            get {
                object obj = ResourceManager.GetObject("TreeFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Uses the Disable suffix, unlike the Disabled suffix of the action keys above.
        /// </summary>
        internal static System.Drawing.Bitmap TreeFilterDisable {
            get {
                object obj = ResourceManager.GetObject("TreeFilterDisable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeFilters {
            get {
                object obj = ResourceManager.GetObject("TreeFilters", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Plural filter key with the Disable suffix, matching the TreeFilterDisable spelling
        /// rather than TreeActionsDisabled.
        /// </summary>
        internal static System.Drawing.Bitmap TreeFiltersDisable {
            get {
                object obj = ResourceManager.GetObject("TreeFiltersDisable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeInboundServer {
            get {
                object obj = ResourceManager.GetObject("TreeInboundServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeInboundServers {
            get {
                object obj = ResourceManager.GetObject("TreeInboundServers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeLog {
            get {
                object obj = ResourceManager.GetObject("TreeLog", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeMailBox {
            get {
                object obj = ResourceManager.GetObject("TreeMailBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeMailBoxDisable {
            get {
                object obj = ResourceManager.GetObject("TreeMailBoxDisable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeMailBoxes {
            get {
                object obj = ResourceManager.GetObject("TreeMailBoxes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Spelled Mailboxes with a lower-case b, while the next key uses MailBox; both are
        /// distinct case-sensitive keys.
        /// </summary>
        internal static System.Drawing.Bitmap TreeMailboxesSchedule {
            get {
                object obj = ResourceManager.GetObject("TreeMailboxesSchedule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Singular counterpart of TreeMailboxesSchedule, with a capital B in MailBox.
        /// </summary>
        internal static System.Drawing.Bitmap TreeMailBoxSchedule {
            get {
                object obj = ResourceManager.GetObject("TreeMailBoxSchedule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Uses Outbound with a lower-case b, unlike the AddOutBound, DeleteOutBound and
        /// EditOutBound keys.
        /// </summary>
        internal static System.Drawing.Bitmap TreeOutboundServer {
            get {
                object obj = ResourceManager.GetObject("TreeOutboundServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeOutboundServers {
            get {
                object obj = ResourceManager.GetObject("TreeOutboundServers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeProxies {
            get {
                object obj = ResourceManager.GetObject("TreeProxies", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeProxy {
            get {
                object obj = ResourceManager.GetObject("TreeProxy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeReport {
            get {
                object obj = ResourceManager.GetObject("TreeReport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeSettings {
            get {
                object obj = ResourceManager.GetObject("TreeSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeTask {
            get {
                object obj = ResourceManager.GetObject("TreeTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Uses the Disable suffix, while the plural TreeTasksDisabled below uses Disabled.
        /// </summary>
        internal static System.Drawing.Bitmap TreeTaskDisable {
            get {
                object obj = ResourceManager.GetObject("TreeTaskDisable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeTasks {
            get {
                object obj = ResourceManager.GetObject("TreeTasks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Plural task key with the Disabled suffix, differing from the singular TreeTaskDisable
        /// spelling.
        /// </summary>
        internal static System.Drawing.Bitmap TreeTasksDisabled {
            get {
                object obj = ResourceManager.GetObject("TreeTasksDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Last typed property; like the others it reads the shared culture at call time, so a
        /// Culture change made just before this read applies to it.
        /// </summary>
        internal static System.Drawing.Bitmap ViewTasks {
            get {
                object obj = ResourceManager.GetObject("ViewTasks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
