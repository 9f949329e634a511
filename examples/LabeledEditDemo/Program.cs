/*
 * Builds a 480 by 300 form, stacks one LabeledEdit per LabelPosition value at x 120, each 55
 * pixels below the last, then runs the form's message loop.
 */
using System;
using System.Windows.Forms;
using FenleNia;

namespace LabeledEditDemo
{
	static class Program
	{
		// Opens one window with a LabeledEdit for each LabelPosition.
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "LabeledEdit";
			form.SetBounds(100, 100, 480, 300);
			int top = 30;
			foreach (LabelPosition position in Enum.GetValues(typeof(LabelPosition)))
			{
				LabeledEdit edit = new LabeledEdit();
				edit.LabelPosition = position;
				edit.LabelText = position + " label";
				edit.SetBounds(120, top, 200, 20);
				form.Controls.Add(edit);
				top += 55;
			}
			Application.Run(form);
		}
	}
}
