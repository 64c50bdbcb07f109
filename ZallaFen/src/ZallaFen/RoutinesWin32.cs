using System;
using System.Windows.Forms;

namespace ZallaFen
{
    /// <summary>
    /// Helpers around windows and the Windows session.
    /// </summary>
    public class RoutinesWin32
    {
        /// <summary>
        /// Name of the user logged on, e.g. for per-user folders.
        /// </summary>
        public static string WindowsUserName
        {
            get { return Environment.UserName; }
        }

        /// <summary>
        /// Hands a bare window handle on as an owner window.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            private IntPtr mHandle;

            public WindowWrapper(IntPtr handle)
            {
                mHandle = handle;
            }

            public IntPtr Handle
            {
                get { return mHandle; }
            }
        }

        public class Window
        {
            /// <summary>
            /// Makes the form of the owner window the owner of frmX; without an owner, or when the
            /// handle belongs to no form of this program, frmX stays without one.
            /// </summary>
            public static void SetOwnerWindow(Form frmX, IWin32Window owner)
            {
                if (owner == null)
                    return;
                Control oOwner = owner as Control ?? Control.FromHandle(owner.Handle);
                if (oOwner != null && oOwner.FindForm() != frmX)
                {
                    frmX.Owner = oOwner.FindForm();
                }
            }
        }
    }
}
