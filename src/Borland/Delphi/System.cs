using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Borland.Delphi {
    /// <summary>
    /// The 4-byte boolean that native calls return; 0 is false.
    /// </summary>
    public struct LongBool {
        private int FValue;

        public static implicit operator int(LongBool Value) {
            return Value.FValue;
        }
    }

    /// <summary>
    /// The base of every metaclass: the type it describes and the metaclass of its parent.
    /// </summary>
    public class a {
        public RuntimeTypeHandle FInstanceTypeHandle;

        public a FClassParent;
    }

    /// <summary>
    /// The base of every class helper; FInstance is the object the instance members work on.
    /// </summary>
    public class TClassHelperBase {
        public object FInstance;
    }

    /// <summary>
    /// The class reference that IProxySystemSupport resolves members on.
    /// </summary>
    public class TRttiType {
    }

    public sealed class TRuntimeHelpersHelper {
        public static void RunClassConstructor(RuntimeTypeHandle AType) {
            RuntimeHelpers.RunClassConstructor(AType);
        }
    }

    /// <summary>
    /// The members every class gets from TObject, over .NET reflection.
    /// </summary>
    public sealed class TObjectHelper {
        /// <summary>
        /// Calls IFreeNotify.BeforeFree, then Dispose where the object is IDisposable.
        /// </summary>
        public static void Free(object AObj) {
            IFreeNotify Notify = AObj as IFreeNotify;
            if (Notify != null)
                Notify.BeforeFree();
            IDisposable Disposable = AObj as IDisposable;
            if (Disposable != null)
                Disposable.Dispose();
        }

        public static a ClassType(object AObj) {
            Type T = AObj.GetType();
            return (a)T.GetNestedType("Meta" + T.Name).GetField("Instance").GetValue(null);
        }

        public static string ClassName(a Self) {
            return ClassInfo(Self).Name;
        }

        public static bool ClassNameIs(a Self, string Name) {
            return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);
        }

        public static a ClassParent(a Self) {
            return Self.FClassParent;
        }

        public static Type ClassInfo(a Self) {
            return Type.GetTypeFromHandle(Self.FInstanceTypeHandle);
        }

        public static new bool Equals(object AObj1, object AObj2) {
            return object.Equals(AObj1, AObj2);
        }

        public static bool InheritsFrom(a Self, a AClass) {
            return ClassInfo(AClass).IsAssignableFrom(ClassInfo(Self));
        }

        public static MemberInfo MethodAddress(a Self, string AName) {
            MemberInfo[] Members = ClassInfo(Self).GetMember(AName, MemberTypes.Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return Members.Length > 0 ? Members[0] : null;
        }

        public static string MethodName(a Self, MemberInfo ACode) {
            return ACode == null ? "" : ACode.Name;
        }

        public static object FieldAddress(object AObj, string AName) {
            return AObj.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Hands Message to the object's DefaultHandler, where it has one.
        /// </summary>
        public static void Dispatch(object AObj, ref object Message) {
            MethodInfo Handler = AObj.GetType().GetMethod("DefaultHandler");
            if (Handler != null)
                Handler.Invoke(AObj, new object[] { Message });
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TUnitNameAttribute : Attribute {
        public readonly string UnitName;

        public TUnitNameAttribute(string AUnitName) {
            this.UnitName = AUnitName;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TClassHelperAttribute : Attribute {
        public readonly Type HelpedClass;

        public TClassHelperAttribute(Type AClass) {
            this.HelpedClass = AClass;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TMethodAttribute : Attribute {
        public readonly int Kind;

        public TMethodAttribute(int AKind) {
            this.Kind = AKind;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TAliasTypeAttribute : Attribute {
        public readonly Type AliasType;

        public TAliasTypeAttribute(Type AType) {
            this.AliasType = AType;
        }
    }
}

namespace Borland.Delphi.Units {
    /// <summary>
    /// The System unit. Resource strings are kept in the assembly's own resources under
    /// "Unit:Name" keys.
    /// </summary>
    public sealed class System {
        public static string GetResourceString(Type AType, string AKey) {
            return new ResourceManager(AType.Assembly.GetName().Name, AType.Assembly).GetString(AKey);
        }
    }
}
