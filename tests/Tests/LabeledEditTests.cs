/*
 * Checks that a LabeledEdit on a form keeps its caption in a separate sibling Label, which is
 * placed beside the edit, moved with later changes and removed along with the edit. Expected
 * computes the label's place from the edit's bounds alone, and the tests compare that with the
 * real Label. The assembly attribute runs every test here one at a time.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenleNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class LabeledEditTests
	{
		static Point Expected(LabeledEdit edit, Label label)
		{
			// This is the vertical centre for Left and Right; the division truncates, so an edit
			// 20 high with a 13-high label at Top 100 gives 103.
			int middle = edit.Top + (edit.Height - label.Height)/2;
			switch (edit.LabelPosition)
			{
				case LabelPosition.Left: return new Point(edit.Left - label.Width - edit.LabelSpacing, middle);
				case LabelPosition.Right: return new Point(edit.Right + edit.LabelSpacing, middle);
				case LabelPosition.Above: return new Point(edit.Left, edit.Top - label.Height - edit.LabelSpacing);
				default: return new Point(edit.Left, edit.Bottom + edit.LabelSpacing);
			}
		}

		[Theory]
		[InlineData(LabelPosition.Left)]
		[InlineData(LabelPosition.Right)]
		[InlineData(LabelPosition.Above)]
		[InlineData(LabelPosition.Below)]
		public void LabelStandsBesideEditInForm(LabelPosition position)
		{
			using (Form form = new Form())
			{
				LabeledEdit edit = new LabeledEdit();
				edit.SetBounds(150, 100, 120, 20);
				edit.LabelPosition = position;
				edit.LabelText = "Name";
				form.Controls.Add(edit);
				form.Show();

				Label label = form.Controls.OfType<Label>().Single();
				Assert.Equal("Name", label.Text);
				Assert.Equal(Expected(edit, label), label.Location);
			}
		}

		[Fact]
		public void LabelFollowsLaterChanges()
		{
			using (Form form = new Form())
			{
				LabeledEdit edit = new LabeledEdit();
				edit.SetBounds(150, 100, 120, 20);
				form.Controls.Add(edit);
				form.Show();
				Label label = form.Controls.OfType<Label>().Single();
				// Without a LabelText set, the label shows this default.
				Assert.Equal("Label text", label.Text);

				edit.LabelPosition = LabelPosition.Left;
				Assert.Equal(Expected(edit, label), label.Location);
				int width = label.Width;
				edit.LabelText = "A much longer label text";
				Assert.True(label.Width > width);
				Assert.Equal(Expected(edit, label), label.Location);
				edit.LabelSpacing = 10;
				Assert.Equal(Expected(edit, label), label.Location);
				edit.Location = new Point(200, 60);
				Assert.Equal(Expected(edit, label), label.Location);
				edit.LabelPosition = LabelPosition.Right;
				edit.Width = 200;
				// In the Right position, edit Left 200 plus Width 200 gives Right 400, and adding
				// LabelSpacing 10 gives 410.
				Assert.Equal(new Point(410, label.Top), label.Location);
			}
		}

		[Fact]
		public void LabelLeavesWithEdit()
		{
			using (Form form = new Form())
			{
				LabeledEdit edit = new LabeledEdit();
				form.Controls.Add(edit);
				form.Controls.Remove(edit);
				// Removing the edit takes its label off the form too; adding it again restores
				// both, and disposing the edit removes both.
				Assert.Empty(form.Controls);
				form.Controls.Add(edit);
				Assert.Equal(2, form.Controls.Count);
				edit.Dispose();
				Assert.Empty(form.Controls);
			}
		}
	}
}
