using System;
using System.Resources;
using System.Windows.Forms;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This class shows exception error message</para>
	/// </summary>
	internal class ExceptionMessageBox
	{
		/// <summary>
		/// <para>Hidden constructor because this is static class</para>
		/// </summary>
		private ExceptionMessageBox()
		{}


		/// <summary>
		/// <para>Shows exception message</para>
		/// </summary>
		/// <param name="e">Exception</param>
		/// <returns>Dialog result</returns>
		public static DialogResult Show(Exception e)
		{
			// The caption is always the product name, keeping all error boxes uniform.
			return Show(e, Constants.ProductName);
		}

		/// <summary>
		/// <para>Shows exception message</para>
		/// </summary>
		/// <param name="e">Exception</param>
		/// <param name="caption">Message box caption</param>
		/// <returns>Dialog result</returns>
		private static DialogResult Show(Exception e, string caption)
		{
			// Only Message is shown, without stack trace or inner exceptions. e must not be null.
			return MessageBox.Show(e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
