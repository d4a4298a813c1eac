/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Delphi {
    public delegate void _FinalizeHandler();
}
