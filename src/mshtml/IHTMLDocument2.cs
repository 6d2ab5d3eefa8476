/*
 * Embedded COM view of an HTML document. Beyond its IHTMLDocument base it exposes only the body
 * element, fetched by DispId and marshaled as an interface pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Security;
using System.Security.Permissions;

namespace mshtml
{
    [ComImport]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// Only a getter is declared, so body is read-only here.
        /// </summary>
        [DispId(1004)]
        IHTMLElement body
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1004)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
