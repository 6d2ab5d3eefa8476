/*
 * Embedded COM view of an HTML element that exposes only its outerHTML, which can be read or
 * replaced as a BSTR string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace mshtml
{
    [ComImport]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLElement
    {
        /// <summary>
        /// Setting outerHTML replaces the element itself along with its own tags, not just its
        /// inner content.
        /// </summary>
        [DispId(-2147417084)]
        string outerHTML
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417084)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417084)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
