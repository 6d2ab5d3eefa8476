/*
 * A locally embedded slice of Outlook's appointment COM interface, declaring only these members.
 * Every call is dispatched by its DispId to the live Outlook object at runtime, and strings cross
 * as BSTRs. The TypeIdentifier attribute with the interface GUID lets the runtime treat this as
 * equivalent to the full interop interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace Microsoft.Office.Interop.Outlook
{
    [ComImport]
    [Guid("00063033-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _AppointmentItem
    {
        [DispId(0x9100)]
        string Body
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x9100)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x9100)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x37)]
        string Subject
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x37)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x37)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Modal is marshaled as a VARIANT and can be omitted, in which case C# passes Type.Missing
        /// so Outlook applies its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0xf0a6)]
        void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);
        /// <summary>
        /// Commits the property values set through this interface to the stored item.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0xf048)]
        void Save();
        /// <summary>
        /// Start and End carry no MarshalAs attribute, so DateTime uses the default COM DATE
        /// marshaling.
        /// </summary>
        [DispId(0x820e)]
        DateTime End
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x820e)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x820e)]
            [param: In]
            set;
        }

        [DispId(0x8208)]
        string Location
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x8208)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x8208)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Organizer declares only a getter, so it can be read but not assigned through this
        /// interface.
        /// </summary>
        [DispId(0x42)]
        string Organizer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x42)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0xe04)]
        string RequiredAttendees
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0xe04)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0xe04)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x820d)]
        DateTime Start
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x820d)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x820d)]
            [param: In]
            set;
        }
    }
}
