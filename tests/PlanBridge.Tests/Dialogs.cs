using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The add-in keeps its state in statics and opens modal dialogs, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Answers the modal dialogs a test's action opens. Run(action, handlers) runs the action on the
/// test's thread; each dialog that opens meanwhile (a form, a message box, a file dialog) goes to
/// the next handler, which answers it, e.g. Dialogs.Click(f, "Yes"). A dialog with no handler
/// left is cancelled and fails the test, as does a handler left unused.
/// </summary>
public static class Dialogs
{
	public static void Run(Action action, params Action<Form>[] handlers)
	{
		var queue = new Queue<Action<Form>>(handlers);
		var seen = new HashSet<Form>();
		var unexpected = new List<string>();
		Exception failed = null;
		var timer = new Timer { Interval = 100 };
		timer.Tick += (s, e) =>
		{
			Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal && !seen.Contains(x));
			if (f == null)
				return;
			seen.Add(f);
			if (queue.Count == 0)
			{
				unexpected.Add(Text(f));
				f.DialogResult = DialogResult.Cancel;
				return;
			}
			try
			{
				queue.Dequeue()(f);
			}
			catch (Exception ex)
			{
				failed = failed ?? ex;
				f.DialogResult = DialogResult.Cancel;
			}
		};
		timer.Start();
		try
		{
			action();
		}
		finally
		{
			timer.Dispose();
		}
		if (failed != null)
			throw new InvalidOperationException("A dialog handler failed", failed);
		if (unexpected.Count > 0)
			throw new InvalidOperationException("Unexpected dialogs: " + string.Join(" | ", unexpected));
		if (queue.Count > 0)
			throw new InvalidOperationException(queue.Count + " expected dialogs did not open");
	}

	/// <summary>The message of a message box, else the form's caption.</summary>
	public static string Text(Form f)
	{
		FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
		return message != null ? (string)message.GetValue(f) : f.Text;
	}

	public static IEnumerable<Control> All(Control c)
	{
		foreach (Control child in c.Controls)
		{
			yield return child;
			foreach (Control inner in All(child))
				yield return inner;
		}
	}

	public static T Find<T>(Form f, string name) where T : Control
	{
		return All(f).OfType<T>().First(c => c.Name == name);
	}

	/// <summary>Clicks the button whose caption (without its accelerator mark) is the given text.</summary>
	public static void Click(Form f, string caption)
	{
		All(f).OfType<Button>().First(b => b.Text.Replace("&", string.Empty) == caption).PerformClick();
	}

	/// <summary>Answers a file dialog with the given path.</summary>
	public static void File(Form f, string path)
	{
		Label label = All(f).OfType<Label>().First(l => l.Text == "File name:");
		All(f).OfType<ComboBox>().Where(c => c.Parent == label.Parent).OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
		All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
	}
}
