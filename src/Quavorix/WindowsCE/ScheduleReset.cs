using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Delphi;
namespace Quavorix.WindowsCE
{
  /// <summary>
  /// Most Control members here neither read nor change the control: setters drop their value and
  /// getters return fixed results, so a value set through this helper is never read back.
  /// </summary>
  [TUnitName("Quavorix.WindowsCE.ClassHelpers"), TClassHelper(typeof(Control))]
  [CLSCompliant(false), ComVisible(false)]
  public class ControlHelper : TClassHelperBase
  {
    [SpecialName]
    [TMethod(32)]
    public static string get_Name(Control Self)
    {
      // The getter never looks at Self and hands the property name "Control.Name" to a shared
      // routine, which produces the result.
      return Units.ClassHelpers.NETCFDoesNotSupportReadingStringProperty("Control.Name");
    }
    /// <summary>
    /// The value is discarded, so a later get_Name does not return it.
    /// </summary>
    [SpecialName]
    [TMethod(32)]
    public static void set_Name(Control Self, [In] string Value)
    {
    }
    [SpecialName]
    [TMethod(32)]
    public static int get_TabIndex(Control Self)
    {
      // Always -1, whatever was passed to set_TabIndex, so callers cannot use it to order
      // controls.
      return -1;
    }
    [SpecialName]
    [TMethod(32)]
    public static void set_TabIndex(Control Self, [In] int Value)
    {
    }
    [SpecialName]
    [TMethod(32)]
    public static bool get_TabStop(Control Self)
    {
      // Always false; set_TabStop has no effect on this result.
      return false;
    }
    [SpecialName]
    [TMethod(32)]
    public static void set_TabStop(Control Self, [In] bool Value)
    {
    }
    [SpecialName]
    [TMethod(32)]
    public static string get_AccessibleDescription(Control Self)
    {
      // Works like get_Name but passes "Control.AccessibleDescription".
      return Units.ClassHelpers.NETCFDoesNotSupportReadingStringProperty("Control.AccessibleDescription");
    }
    [SpecialName]
    [TMethod(32)]
    public static Object get_Tag(Control Self)
    {
      // Always null; set_Tag keeps nothing, so a control cannot carry data through Tag here.
      return null;
    }
    /// <summary>
    /// SuspendLayout and ResumeLayout are both empty, so calls can be paired or not in any order
    /// and layout is never deferred by them.
    /// </summary>
    [TMethod(32)]
    public static void SuspendLayout(Control Self)
    {
    }
    [TMethod(32)]
    public static void ResumeLayout(Control Self, bool performLayout)
    {
    }
    [SpecialName]
    [TMethod(32)]
    public static void set_AccessibleDescription(Control Self,
      [In] string Value)
    {
    }
    [SpecialName]
    [TMethod(32)]
    public static void set_Tag(Control Self, [In] Object Value)
    {
    }
    /// <summary>
    /// Each instance method below casts FInstance to Control and calls the matching static member.
    /// A non-Control instance casts to null without error, and the static members never use Self.
    /// </summary>
    [TMethod(129)]
    public void SetTag([In] Object Value)
    {
      set_Tag(this.FInstance as Control, Value);
    }
    [TMethod(129)]
    public void SetAccessibleDescription([In] string Value)
    {
      set_AccessibleDescription(this.FInstance as Control, Value);
    }
    [TMethod(129)]
    public void ResumeLayout(bool performLayout)
    {
      ResumeLayout(this.FInstance as Control, performLayout);
    }
    [TMethod(129)]
    public void SuspendLayout()
    {
      SuspendLayout(this.FInstance as Control);
    }
    [TMethod(129)]
    public Object GetTag()
    {
      return get_Tag(this.FInstance as Control);
    }
    [TMethod(129)]
    public string GetAccessibleDescription()
    {
      return get_AccessibleDescription(this.FInstance as Control);
    }
    [TMethod(129)]
    public void SetTabStop([In] bool Value)
    {
      set_TabStop(this.FInstance as Control, Value);
    }
    [TMethod(129)]
    public bool GetTabStop()
    {
      return get_TabStop(this.FInstance as Control);
    }
    [TMethod(129)]
    public void SetTabIndex([In] int Value)
    {
      set_TabIndex(this.FInstance as Control, Value);
    }
    [TMethod(129)]
    public int GetTabIndex()
    {
      return get_TabIndex(this.FInstance as Control);
    }
    [TMethod(129)]
    public void SetName([In] string Value)
    {
      set_Name(this.FInstance as Control, Value);
    }
    [TMethod(129)]
    public string GetName()
    {
      return get_Name(this.FInstance as Control);
    }
  }
  /// <summary>
  /// Class helper for Form: the members the compact runtime lacks.
  /// </summary>
  [TUnitName("Quavorix.WindowsCE.ClassHelpers"), TClassHelper(typeof(Form))]
  [CLSCompliant(false), ComVisible(false)]
  public class FormHelper : TClassHelperBase
  {
    /// <summary>
    /// Unlike the Control helpers, this setter writes straight to the Form property, so a null Self
    /// throws.
    /// </summary>
    [SpecialName]
    [TMethod(32)]
    public static void set_AutoScaleBaseSize(Form Self, [In] System.Drawing.Size Value)
    {
      Self.AutoScaleBaseSize = Value;
    }
  }
  /// <summary>
  /// Class helper for ComboBox.ObjectCollection: AddRange adds the items one by one, in order.
  /// </summary>
  [TUnitName("Quavorix.WindowsCE.ClassHelpers"), TClassHelper(typeof(ComboBox.ObjectCollection))]
  [CLSCompliant(false), ComVisible(false)]
  public class ComboBox_ObjectCollectionHelper : TClassHelperBase
  {
    [TMethod(32)]
    public static void AddRange(ComboBox.ObjectCollection Self, [In] Object[] Items)
    {
      // Items are added in array order with one Add call each, so an empty array adds nothing and
      // a null array throws at the foreach.
      foreach (Object Item in Items)
        Self.Add(Item);
    }
  }
}
namespace Commons
{
  /// <summary>
  /// Each root-key factory builds a new TRegistryKey on every call, so two calls never return the
  /// same object. The remaining members pass through to TObjectHelper with this object or its Meta
  /// class.
  /// </summary>
  [TUnitName("Commons.Registry")]
  public class TRegistry
  {
    public static TRegistryKey ClassesRoot()
    {
      // The four root handles are consecutive values, 2147483648 through 2147483651, each paired
      // with its key name; the two true flags are the same for all four.
      return new TRegistryKey(2147483648, "HKEY_CLASSES_ROOT", true, true);
    }
    public static TRegistryKey CurrentUser()
    {
      return new TRegistryKey(2147483649, "HKEY_CURRENT_USER", true, true);
    }
    public static TRegistryKey LocalMachine()
    {
      return new TRegistryKey(2147483650, "HKEY_LOCAL_MACHINE", true, true);
    }
    public static TRegistryKey Users()
    {
      return new TRegistryKey(2147483651, "HKEY_USERS", true, true);
    }
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(a))]
    public a ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(4)]
    public static string ClassName(MetaTRegistry Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(4)]
    public static bool ClassNameIs(MetaTRegistry Self,
      [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(4)]
    [return: TAliasType(typeof(a))]
    public static a ClassParent(MetaTRegistry Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(4)]
    public static Type ClassInfo(MetaTRegistry Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    /// <summary>
    /// This static two-argument Equals hides the one inherited from Object, so calls made through
    /// TRegistry go to TObjectHelper.
    /// </summary>
    public static bool Equals(Object AObj1, Object AObj2)
    {
      return TObjectHelper.Equals(AObj1, AObj2);
    }
    [TMethod(4)]
    public static bool InheritsFrom(MetaTRegistry Self,
      a AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(4)]
    public static MemberInfo MethodAddress(MetaTRegistry Self,
      [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(4)]
    public static string MethodName(MetaTRegistry Self,
      MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    /// <summary>
    /// The Meta class stands for TRegistry as a class value: it records the TRegistry type handle
    /// so the TObjectHelper class queries above can work from it.
    /// </summary>
    [CLSCompliant(false), ComVisible(false)]
    public class MetaTRegistry : a
    {
      public MetaTRegistry()
      {
        FInstanceTypeHandle = typeof(TRegistry).TypeHandle;
      }
      /// <summary>
      /// A single shared Instance is created when the Meta class is first used; this is the object
      /// to pass as Self to the static class queries.
      /// </summary>
      public static MetaTRegistry Instance = new TRegistry.MetaTRegistry();
      static MetaTRegistry()
      {
        // Running the TRegistry class constructor here means first use of the Meta class also runs
        // Commons.Units.Registry's class constructor.
        TRuntimeHelpersHelper.RunClassConstructor(typeof(TRegistry).TypeHandle);
      }
      public virtual Object __n44d8890f883820620ec58307()
      {
        return new TRegistry();
      }
    }
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref Object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Makes sure Commons.Units.Registry is initialised before any TRegistry member is used.
    /// </summary>
    static TRegistry()
    {
      TRuntimeHelpersHelper.RunClassConstructor(typeof(Commons.Units.Registry).TypeHandle);
    }
  }
}
namespace Main
{
  internal class TNotify
  {
    /// <summary>
    /// A ScheduleDate of DateTime.MinValue means no time and sends a null buffer; any other date
    /// becomes the 16-byte buffer from TSystemTime. A zero return from CeRunAppAtTime is turned
    /// into a WinAPIException.
    /// </summary>
    public static void RunAppAtTime(string ScheduledApp,
  System.DateTime ScheduleDate)
    {
      byte[] pScheduleDate;
      if (ScheduleDate == DateTime.MinValue)
        pScheduleDate = null;
      else
        pScheduleDate = TSystemTime.ByteArrayFromDateTime(ScheduleDate);
      // ScheduledApp goes through unchanged; a zero result means failure and throws, so a caller
      // that gets no exception can rely on the call having returned nonzero.
      if (Main.Units.Main.CeRunAppAtTime(ScheduledApp, pScheduleDate) == 0)
        throw new WinAPIException("Cannot Set Notification Handler");
    }
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(a))]
    public a ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(4)]
    public static string ClassName(MetaTNotify Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(4)]
    public static bool ClassNameIs(MetaTNotify Self,
      [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(4)]
    [return: TAliasType(typeof(a))]
    public static a ClassParent(MetaTNotify Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(4)]
    public static Type ClassInfo(MetaTNotify Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    public static bool Equals(Object AObj1, Object AObj2)
    {
      return TObjectHelper.Equals(AObj1, AObj2);
    }
    [TMethod(4)]
    public static bool InheritsFrom(MetaTNotify Self,
      a AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(4)]
    public static MemberInfo MethodAddress(MetaTNotify Self,
      [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(4)]
    public static string MethodName(MetaTNotify Self,
      MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    [CLSCompliant(false), ComVisible(false)]
    public class MetaTNotify : a
    {
      public MetaTNotify()
      {
        FInstanceTypeHandle = typeof(TNotify).TypeHandle;
      }
      public static MetaTNotify Instance = new TNotify.MetaTNotify();
      static MetaTNotify()
      {
        TRuntimeHelpersHelper.RunClassConstructor(typeof(TNotify).TypeHandle);
      }
      public virtual Object __n44d8890f883820620ec58307()
      {
        return new TNotify();
      }
    }
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref Object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }
    static TNotify()
    {
      TRuntimeHelpersHelper.RunClassConstructor(typeof(Main.Units.Main).TypeHandle);
    }
  }
}
namespace Main
{
  internal class TSystemTime
  {
    /// <summary>
    /// Builds eight 16-bit fields, each written in the machine's byte order by BitConverter: year,
    /// month, day of week, day, hour, minute, second, millisecond. On a little-endian device, month
    /// 3 becomes bytes 03 00 at offsets 2 and 3, and hour 14 becomes 0E 00 at offsets 8 and 9.
    /// </summary>
    public static byte[] ByteArrayFromDateTime(DateTime DT)
    {
      short word;
      byte[] buf;
      // Sixteen bytes is eight fields of two bytes; each BlockCopy offset below is twice the
      // field's index.
      byte[] tmp = new byte[16];
      // Year values of DateTime, 1 to 9999, fit in a short, so the cast does not change them.
      word = (short)DT.Year;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 0, 2);
      word = (short)DT.Month;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 2, 2);
      // The day of week is written as zero rather than taken from DT.
      word = 0 /* DayOfWeek */;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 4, 2);
      word = (short)DT.Day;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 6, 2);
      word = (short)DT.Hour;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 8, 2);
      word = (short)DT.Minute;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 10, 2);
      word = (short)DT.Second;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 12, 2);
      // Milliseconds are always zero, so the time is kept only to the whole second.
      word = 0 /* Millisecond */;
      buf = BitConverter.GetBytes(word);
      Buffer.BlockCopy(buf, 0, tmp, 14, 2);
      return tmp;
    }
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(a))]
    public a ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(4)]
    public static string ClassName(MetaTSystemTime Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(4)]
    public static bool ClassNameIs(MetaTSystemTime Self,
      [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(4)]
    [return: TAliasType(typeof(a))]
    public static a ClassParent(MetaTSystemTime Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(4)]
    public static Type ClassInfo(MetaTSystemTime Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    public static bool Equals(Object AObj1, Object AObj2)
    {
      return TObjectHelper.Equals(AObj1, AObj2);
    }
    [TMethod(4)]
    public static bool InheritsFrom(MetaTSystemTime Self,
      a AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(4)]
    public static MemberInfo MethodAddress(MetaTSystemTime Self,
      [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(4)]
    public static string MethodName(MetaTSystemTime Self,
      MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    [CLSCompliant(false), ComVisible(false)]
    public class MetaTSystemTime : a
    {
      public MetaTSystemTime()
      {
        FInstanceTypeHandle = typeof(TSystemTime).TypeHandle;
      }
      public static MetaTSystemTime Instance = new TSystemTime.MetaTSystemTime();
      static MetaTSystemTime()
      {
        TRuntimeHelpersHelper.RunClassConstructor(typeof(TSystemTime).TypeHandle);
      }
      public virtual Object __n44d8890f883820620ec58307()
      {
        return new TSystemTime();
      }
    }
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref Object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }
    static TSystemTime()
    {
      TRuntimeHelpersHelper.RunClassConstructor(typeof(Main.Units.Main).TypeHandle);
    }
  }
}
namespace Borland
{
  namespace Delphi
  {
    /// <summary>
    /// Marker attribute with no data, allowed only on fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    [TUnitName("Borland.Delphi.System")]
    public class TResourceKeyStringAttribute : Attribute
    {
      public TResourceKeyStringAttribute()
      {
      }
      [CLSCompliant(false), ComVisible(false)]
      public class MetaTResourceKeyStringAttribute : a
      {
        public MetaTResourceKeyStringAttribute()
        {
          FInstanceTypeHandle = typeof(TResourceKeyStringAttribute).TypeHandle;
        }
        public static MetaTResourceKeyStringAttribute Instance = new TResourceKeyStringAttribute.MetaTResourceKeyStringAttribute();
        public virtual Object __n44d8890f883820620ec58307()
        {
          return new TResourceKeyStringAttribute();
        }
      }
    }
  }
}
namespace Borland
{
  namespace Delphi
  {
    /// <summary>
    /// Base class for subrange markers, allowed only on enums; it has no data of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    [TUnitName("Borland.Delphi.System")]
    public class TSubrangeAttribute : Attribute
    {
      public TSubrangeAttribute()
      {
      }
      [CLSCompliant(false), ComVisible(false)]
      public class MetaTSubrangeAttribute : a
      {
        public MetaTSubrangeAttribute()
        {
          FInstanceTypeHandle = typeof(TSubrangeAttribute).TypeHandle;
        }
        public static MetaTSubrangeAttribute Instance = new TSubrangeAttribute.MetaTSubrangeAttribute();
        public virtual Object __n44d8890f883820620ec58307()
        {
          return new TSubrangeAttribute();
        }
      }
    }
    /// <summary>
    /// Keeps an inclusive integer range and the type it is based on; the constructor stores the
    /// three values as given and they can only be read afterwards.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    [TUnitName("Borland.Delphi.System")]
    public class TInt32SubrangeAttribute : TSubrangeAttribute
    {
      int FMinValue;
      int FMaxValue;
      Type FBaseType;
      public TInt32SubrangeAttribute(int AMinValue,
        int AMaxValue,
        Type ABaseType)
      {
        this.FMinValue = AMinValue;
        this.FMaxValue = AMaxValue;
        this.FBaseType = ABaseType;
      }
      public int MinValue
      {
        get
        {
          return this.FMinValue;
        }
      }
      public int MaxValue
      {
        get
        {
          return this.FMaxValue;
        }
      }
      public Type BaseType
      {
        get
        {
          return this.FBaseType;
        }
      }
      [CLSCompliant(false), ComVisible(false)]
      public class MetaTInt32SubrangeAttribute : TSubrangeAttribute.MetaTSubrangeAttribute
      {
        public MetaTInt32SubrangeAttribute()
        {
          FInstanceTypeHandle = typeof(TInt32SubrangeAttribute).TypeHandle;
          // Linking to the parent Meta Instance gives this Meta class a parent to report, which
          // the other Meta classes here do not set.
          FClassParent = TSubrangeAttribute.MetaTSubrangeAttribute.Instance;
        }
        /// <summary>
        /// Uses new to hide the inherited Instance, so MetaTInt32SubrangeAttribute.Instance and
        /// MetaTSubrangeAttribute.Instance are separate objects.
        /// </summary>
        public static new MetaTInt32SubrangeAttribute Instance = new TInt32SubrangeAttribute.MetaTInt32SubrangeAttribute();
        public virtual Object __n44d8890f883820620ec58307(int AMinValue,
          int AMaxValue,
          Type ABaseType)
        {
          return new TInt32SubrangeAttribute(AMinValue, AMaxValue, ABaseType);
        }
      }
    }
  }
}
namespace Main
{
  /// <summary>
  /// Thrown by RunAppAtTime when CeRunAppAtTime returns zero; its three constructors pass straight
  /// to Exception.
  /// </summary>
  internal class WinAPIException : Exception
  {
    /// <summary>
    /// Runs Main.Units.Main's class constructor before the exception type is first used.
    /// </summary>
    static WinAPIException()
    {
      TRuntimeHelpersHelper.RunClassConstructor(typeof(Main.Units.Main).TypeHandle);
    }
    public WinAPIException()
      : base()
    {
    }
    public WinAPIException(string message)
      : base(message)
    {
    }
    public WinAPIException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
    [CLSCompliant(false), ComVisible(false)]
    public class MetaWinAPIException : a
    {
      public MetaWinAPIException()
      {
        FInstanceTypeHandle = typeof(WinAPIException).TypeHandle;
      }
      public static MetaWinAPIException Instance = new WinAPIException.MetaWinAPIException();
      static MetaWinAPIException()
      {
        TRuntimeHelpersHelper.RunClassConstructor(typeof(WinAPIException).TypeHandle);
      }
      /// <summary>
      /// One factory overload for each constructor, so a WinAPIException can be built through the
      /// Meta Instance with no arguments, a message, or a message and inner exception.
      /// </summary>
      public virtual Object __n44d8890f883820620ec58307()
      {
        return new WinAPIException();
      }
      public virtual Object __n44d8890f883820620ec58307(string message)
      {
        return new WinAPIException(message);
      }
      public virtual Object __n44d8890f883820620ec58307(string message, Exception innerException)
      {
        return new WinAPIException(message, innerException);
      }
    }
  }
}
