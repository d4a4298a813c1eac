/*
 * Declares an interface with one parameterless callback method, plus two delegate signatures.
 */
using System;
using Borland.Delphi;

namespace Borland.Delphi {
    public interface IFreeNotify {
        void BeforeFree();
    }

    public delegate void TVCLFreeNotify(object AInstance);

    public delegate string TVCLGetClassName(global::System.Type AType, string ASuggestedName);
}
