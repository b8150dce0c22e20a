// Stand-in for the Boo and UnityScript runtime libraries that Unity ships: SaveMenu1.cs names these namespaces
// and uses nothing in them, so they are only declared, in the scripts' own compilation.
namespace Boo.Lang { }
namespace Boo.Lang.Runtime { }
namespace UnityScript.Lang { }
