/*
 * Extends a text box with a caption label kept as a sibling in the same parent, not as a child
 * control. Changes to the parent, location, size or any label property all run
 * UpdateLabelPosition, which sets the label's text and auto-sizing, then places it from the edit's
 * bounds and spacing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FenleNia
{
	public enum LabelPosition
	{
		Left,
		Right,
		Above,
		Below
	}

	[
		Designer("System.Windows.Forms.Design.TextBoxDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
	]
	public class LabeledEdit : TextBox
	{
		public LabeledEdit()
		{
		}

		#region implementation
		
		Label label_ = new Label();

		/// <summary>
		/// A value outside the four named positions leaves the label where it was, since no branch
		/// in UpdateLabelPosition matches it.
		/// </summary>
		LabelPosition labelAlign_ = LabelPosition.Above;

		string labelText_ = "Label text";
		int labelSpacing_ = 3;
		
		/// <summary>
		/// Text and AutoSize are set before any placement, since the Left, Right and Above cases
		/// read the label's size.
		/// </summary>
		void UpdateLabelPosition()
		{
			if (label_ != null)
			{
				label_.Text = this.labelText_;
				label_.AutoSize = true;

				if (labelAlign_ == LabelPosition.Right)
				{
					label_.Left = this.Right + labelSpacing_;
					// Centers vertically with integer division: an edit 20 high and a label 13
					// high put the label 3 pixels below the edit's Top.
					label_.Top = Top + (this.Height - label_.Height)/2;
				}
				else if (labelAlign_ == LabelPosition.Left)
				{
					label_.Left = Left - label_.Width - labelSpacing_;
					label_.Top = Top + (this.Height - label_.Height)/2;
				}
				else if (labelAlign_ == LabelPosition.Above)
				{
					label_.Left = Left;
					label_.Top = Top - label_.Height - labelSpacing_;
				}
				else if (labelAlign_ == LabelPosition.Below)
				{
					label_.Left = Left;
					label_.Top = Bottom + labelSpacing_;
				}
			}
		}


		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);

			// Adding to the new parent also takes the label out of any previous parent, since a
			// control has only one parent.
			if (Parent != null)
			{
				Parent.Controls.Add(label_);
			}
			else if (label_.Parent != null)
			{
				// The edit was removed or disposed, so its label leaves the old parent too.
				label_.Parent.Controls.Remove(label_);
			}

			UpdateLabelPosition();
		}

		protected override void OnLocationChanged (EventArgs e)
		{
			base.OnLocationChanged (e);

			UpdateLabelPosition();
		}

		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged (e);

			UpdateLabelPosition();
		}

		#endregion // implementation

		#region properties

		[Browsable(true), DefaultValue(LabelPosition.Above), Description("Label position"), EditorBrowsable(EditorBrowsableState.Always)]
		public LabelPosition LabelPosition
		{
			get { return labelAlign_; }
			set
			{
				labelAlign_ = value;
				UpdateLabelPosition();
			}
		}
		
		[Description("Label text"), DefaultValue("Label text")]
		public string LabelText
		{
			get { return labelText_; }
			set 
			{ 
				labelText_ = value;
				this.UpdateLabelPosition();
			}
		}

		[Description("Label spacing"), DefaultValue(3)]
		public int LabelSpacing 
		{
			get { return labelSpacing_; }
			set
			{ 
				labelSpacing_ = value;
				this.UpdateLabelPosition();
			}
		}

		#endregion // properties

	} // class LabeledEdit

} // namespace FenleNia
