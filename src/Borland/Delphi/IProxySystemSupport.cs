/*
 * Declares one lookup contract: given a class and a name, it reports success and returns the found
 * member through an out parameter.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;



namespace Borland.Delphi {
    public interface IProxySystemSupport {
        bool GetMethodAddress([TAliasType(typeof(TRttiType))] TRttiType AClass, 
            [In] string AName, out MemberInfo ACode);
    }
}
