// Namespaces that files of the core name in a `using` line without using a type of them: Symbol.Drawing has no
// types anywhere, and Symbol.Imaging is built as its own assembly (Symbol.Imaging) on top of the core.
namespace Symbol.Drawing
{
}

namespace Symbol.Imaging
{
}
