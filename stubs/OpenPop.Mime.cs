// Stand-in for the OpenPop.NET library's OpenPop.Mime namespace, which the package registry does
// not serve. Utilities.cs names the namespace in a using line and calls nothing from it, so the
// namespace is declared empty.
namespace OpenPop.Mime
{
}
