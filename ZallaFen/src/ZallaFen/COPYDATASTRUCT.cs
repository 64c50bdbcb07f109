using System;
using System.Management;
using System.Windows.Forms;

namespace ZallaFen {
	#region Copy Data Event and struct
	/// <summary>
	/// Layout for the Windows WM_COPYDATA message payload passed between windows.
	/// </summary>
	internal struct COPYDATASTRUCT {
		public IntPtr dwData; // Any value the sender chooses.
		/// <summary>
		/// Byte count of the data at lpData, not a char count.
		/// </summary>
		public int cbData;			// The count of bytes in the message.
		public IntPtr lpData; 		// The address of the message
	}
	#endregion
}
