// Stand-in for the Select.HtmlToPdf library's namespace, which the package registry does not
// serve. FileExtensions.cs names the namespace in a using line and calls nothing from it, so the
// namespace is declared empty.
namespace Select.HtmlToPdf
{
}
