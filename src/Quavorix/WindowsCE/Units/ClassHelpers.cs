/*
 * Provides a resource-backed message naming a property, and the start-up hook for this helper
 * unit. The message text is looked up by key and formatted with the property name. The static
 * constructor runs the System unit's class constructor before Initialize.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Quavorix.WindowsCE.Units {
    public sealed class ClassHelpers {
        /// <summary>
        /// This key string is passed to GetResourceString to find the message template.
        /// </summary>
        [TResourceKeyString]
        public const string SNETCFDoesNotSupportReadingStringProperty = "Quavorix.WindowsCE.ClassHelpers:SNETCFDoesNotSupportReadingStringProperty";

        private class HelperTypes {
            private object[] TArrayOfSystem_Object;

            private ControlHelper ControlHelper;

            private FormHelper FormHelper;

            private TimerHelper TimerHelper;

            private ComboBox_ObjectCollectionHelper ComboBox_ObjectCollectionHelper;
        }


        /// <summary>
        /// Fetches the template stored under the key for ClassHelpers, then formats it with
        /// PropertyName as argument {0}.
        /// </summary>
        public static string NETCFDoesNotSupportReadingStringProperty([In] string PropertyName) {
            return string.Format(Borland.Delphi.Units.System.GetResourceString(typeof(ClassHelpers), SNETCFDoesNotSupportReadingStringProperty), PropertyName);
        }

        static ClassHelpers() {
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            Initialize();
        }
        public static void Initialize() {
        }
    }
}
