/*
 * Extends ComboBox so that pasting into its edit box can be checked or changed first. When the
 * handle is created, a ValidatePaste NativeWindow subclasses the edit child window and takes over
 * WM_PASTE. HandlePaste reads the clipboard text and raises the ValidatePaste event, where
 * handlers may rewrite Text or clear Accept. It then inserts the result with EM_REPLACESEL.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using WellaFen.RennoVik.Utilities.Win32;

namespace WellaFen.RennoVik.Controls
{
	internal class ValidatePasteEventArgs : EventArgs
	{
		private string text;
		private bool accept;

		public ValidatePasteEventArgs(string text)
		{
			this.text = text;
			accept = true;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public bool Accept
		{
			get { return accept; }
			set { accept = value; }
		}
	}

	internal class ComboBoxEx : ComboBox
	{
		private const uint EM_EMPTYUNDOBUFFER = 0x00CD;

		protected override void CreateHandle()
		{
			base.CreateHandle();

			// This runs each time the handle is recreated, so the new edit child window is
			// subclassed again.
			ValidatePaste validatePaste = new ValidatePaste(this);
			validatePaste.AssignHandle(User32.GetWindow(Handle, User32.GW_CHILD));
		}

		internal void HandlePaste(ValidatePaste validatePaste)
		{
			ValidatePasteEventArgs args = null;
			try { args = new ValidatePasteEventArgs(Clipboard.GetText()); }
			catch (Exception) { }
			// If the clipboard cannot be read, the paste is dropped without a message.
			if (args == null) { return; }

			OnValidatePaste(args);
			if (!args.Accept) { return; }

			IntPtr buffer = Marshal.StringToHGlobalAuto(args.Text);
			try
			{
				// A wParam of 1 makes the replacement undoable. SendMessage is synchronous, so the
				// buffer can be freed right after it.
				User32.SendMessage(User32.GetWindow(Handle, User32.GW_CHILD), User32.EM_REPLACESEL, 1, buffer);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>
		/// This shared key stores the handlers in the control's Events list.
		/// </summary>
		private static object validatePasteEvent = new object();

		public event ValidatePasteEventHandler ValidatePaste
		{
			add { Events.AddHandler(validatePasteEvent, value); }
			remove { Events.RemoveHandler(validatePasteEvent, value); }
		}

		protected virtual void OnValidatePaste(ValidatePasteEventArgs args)
		{
			ValidatePasteEventHandler validatePasteEventHandler = Events[validatePasteEvent] as ValidatePasteEventHandler;
			if (validatePasteEventHandler != null)
			{
				validatePasteEventHandler(this, args);
			}
		}

		internal void ClearUndo()
		{
			User32.SendMessage(User32.GetWindow(Handle, User32.GW_CHILD), EM_EMPTYUNDOBUFFER, 0, 0);
		}
	}

	public class ValidatePaste : NativeWindow
	{
		private ComboBoxEx parent;

		internal ValidatePaste(ComboBoxEx parent)
		{
			this.parent = parent;
		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected override void WndProc(ref Message m)
		{
			// WM_PASTE is not passed to the base window, so the default paste never happens and
			// only HandlePaste inserts text.
			if (m.Msg == User32.WM_PASTE)
			{
				parent.HandlePaste(this);
			}
			else { base.WndProc(ref m); }
		}
	}
}
