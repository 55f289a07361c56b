/*
 * Drives the Documents window on packages that were exported as files or mailed through the local
 * server on ports 2525 and 1110. Documents opens the window from the ribbon and schedules the
 * given steps on its message loop. It then closes the window and answers any dialogs those steps
 * raise in order. Click selects list rows by DocumentGuid and presses a button. The tests check
 * the tracked documents (host.Tracked), the files and the mailboxes after receive/import, delete
 * and re-export. Where the tracker is rebuilt, this is done by resetting its static instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.Settings;
using Xunit;

/// <summary>
/// The Documents window (FrmDocWorkflow) on packages sent by e-mail to the local mail server or saved as files.
/// </summary>
[Collection("Dialogs")]
public class WorkflowTests
{
	static readonly Action<Form> ok = MailTests.ok;

	/// <summary>Opens Documents, runs the steps on the open window, closes it; the steps' dialogs go to the handlers.</summary>
	static void Documents(ExchangeHost host, Action<Form> steps, params Action<Form>[] dialogs)
	{
		// BeginInvoke defers the steps until the window's message loop runs. The finally block
		// closes the window even if a step throws, so Dialogs.Run can return.
		Action<Form> window = f => f.BeginInvoke((Action)(() =>
		{
			try { steps(f); }
			finally { f.Close(); }
		}));
		// The window handler comes first because the Documents window is the first form shown, and
		// the caller's handlers then take the dialogs its steps raise.
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("Documents"), new[] { window }.Concat(dialogs).ToArray());
	}

	/// <summary>Selects the rows of the given documents and clicks the button.</summary>
	static Action<Form> Click(string button, params ExportedDocument[] docs)
	{
		return f =>
		{
			// Rows are matched through the ExportedDocument in each item's Tag, and every other
			// row is deselected.
			foreach (ListViewItem item in Dialogs.Find<ListView>(f, "listView").Items)
				item.Selected = docs.Any(d => d.DocumentGuid == ((ExportedDocument)item.Tag).DocumentGuid);
			Dialogs.Find<Button>(f, button).PerformClick();
		};
	}

	/// <summary>Marks the mail already in the mailbox as received before (the receiver's cache of message
	/// UIDs), so that a Receive fetches only what comes later.</summary>
	static void SkipMailSoFar()
	{
		using (var pop = new Pop3Client())
		using (var cache = File.Create(SettingsStore.SettingsDirectory + "messageIdCache.bin"))
		{
			// Writing all current UIDs to messageIdCache.bin makes earlier mail count as already
			// received.
			pop.Connect("127.0.0.1", 1110, SecureSocketOptions.None);
			pop.Authenticate("planbridge", "planbridge");
			new XmlSerializer(typeof(string[])).Serialize(cache, pop.GetMessageUids().ToArray());
		}
	}

	[Fact]
	public void ReceiveMatchesAReplyToItsDocumentAndImportUpdatesTheProject()
	{
		ExchangeHost host = MailTests.Host();
		SkipMailSoFar();
		string a = MailTests.Address("a");
		MailTests.Send(host, MailTests.Durations(), MailTests.To(a), ok);
		ExportedDocument sent = host.Tracked().Single();
		string edited = MailTests.Save(MailTests.Inbox(a).Single().Attachments.Single());
		ExchangeHost.Edit(edited, 0, ("F9", 5));
		var reply = new MimeMessage { Subject = "Re: plan" };
		reply.From.Add(MailboxAddress.Parse(a));
		reply.To.Add(MailboxAddress.Parse(MailTests.Manager));
		var body = new BodyBuilder { TextBody = "Done." };
		// The attachment carries the sent document's file name and the edited workbook.
		body.Attachments.Add(sent.FileName, File.ReadAllBytes(edited));
		reply.Body = body.ToMessageBody();
		using (var smtp = new SmtpClient())
		{
			smtp.Connect("127.0.0.1", 2525, SecureSocketOptions.None);
			smtp.Authenticate("planbridge", "planbridge");
			smtp.Send(reply);
		}
		MailTests.Inbox(MailTests.Manager, from: a);

		Documents(host, f =>
		{
			Dialogs.Find<Button>(f, "receiveButton").PerformClick();
			Click("importButton", sent)(f);
		}, ok, delay => delay.DialogResult = DialogResult.OK, ok);

		ExportedDocument returned = host.Tracked().Single();
		Assert.NotEqual(DateTime.MinValue, returned.Returned);
		Assert.NotEqual(DateTime.MinValue, returned.LastImported);
		Assert.Contains("EmailDocuments", returned.FilePath);
		Assert.True(File.Exists(returned.FilePath));
		// The edited value 5 in F9 must reach the task as a Duration of 5 × 480 = 2400.
		Assert.Equal(5 * 480, (int)host.Task("Dig").Duration);
	}

	[Theory]
	[InlineData("Yes", false)]
	[InlineData("No", true)]
	public void DeleteRemovesTheRowsAndWithYesTheFiles(string answer, bool filesKept)
	{
		ExchangeHost host = MailTests.Host();
		host.Export(ExchangeHost.Schema());
		ExportedDocument[] docs = host.Tracked().ToArray();

		// The first dialog asks whether to delete the files as well: "Yes" removes them and "No"
		// keeps them. Both answers remove the rows.
		Documents(host, Click("delButton", docs), f => Dialogs.Click(f, answer));

		Assert.Equal(2, docs.Length);
		Assert.Empty(host.Tracked());
		Assert.All(docs, d => Assert.Equal(filesKept, File.Exists(d.FilePath)));
	}

	[Fact]
	public void ReexportOfAFilePackageWritesTheFilesAgainUnderTheSameGuids()
	{
		ExchangeHost host = MailTests.Host();
		host.Export(ExchangeHost.Schema());
		ExportedDocument[] docs = host.Tracked().ToArray();
		// The files are deleted so that re-exporting must write them again.
		foreach (ExportedDocument d in docs)
			File.Delete(d.FilePath);

		// Only docs[0] is selected, yet both files must come back, each with its own DocumentGuid
		// unchanged.
		Documents(host, Click("repeatExportButton", docs[0]), ok);

		Assert.Equal(2, docs.Length);
		Assert.All(docs, d => Assert.Equal(d.DocumentGuid, ExchangeHost.Read(d.FilePath).Properties.DocumentGuid));
		Assert.Equal(docs.Select(d => d.DocumentGuid).OrderBy(g => g), host.Tracked().Select(d => d.DocumentGuid).OrderBy(g => g));
	}

	[Fact]
	public void ReexportKeepsTrackingADocumentItDoesNotWriteAgain()
	{
		ExchangeHost host = MailTests.Host();
		host.Export(ExchangeHost.Schema());
		ExportedDocument[] docs = host.Tracked().ToArray();
		// After the Build assignment is deleted, one document has nothing to write, but it must
		// stay tracked under its old GUID.
		host.Assignment("Build").Delete();

		Documents(host, Click("repeatExportButton", docs[0]), ok);

		Assert.Equal(docs.Select(d => d.DocumentGuid).OrderBy(g => g), host.Tracked().Select(d => d.DocumentGuid).OrderBy(g => g));
	}

	[Fact]
	public void ReexportOfAFixedAddressPackageAfterARestartGoesToTheSameAddresses()
	{
		ExchangeHost host = MailTests.Host();
		string a = MailTests.Address("a"), b = MailTests.Address("b");
		MailTests.Send(host, ExchangeHost.Schema(), MailTests.To(a + "; " + b), ok);
		ExportedDocument[] sent = host.Tracked().ToArray();
		// The host starts again: the tracker reads DocumentTracking.xml anew.
		typeof(ExportedDocument).Assembly.GetType("ProjectCommunicator.ExcelExchange.ExportedDocumentTracker")
			.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

		Documents(host, Click("repeatExportButton", sent[0]), ok);

		// Each address now holds two messages: the first send and the re-export.
		Assert.All(new[] { a, b }, address => Assert.Equal(2, MailTests.Inbox(address, 2).Count));
		Assert.Equal(sent.Select(d => d.DocumentGuid).OrderBy(g => g), host.Tracked().Select(d => d.DocumentGuid).OrderBy(g => g));
	}

	[Fact]
	public void ReexportOfAnEmailPackageOffersTheSettingsWhileSendingIsDisabledThenResendsUnderTheSameGuid()
	{
		ExchangeHost host = MailTests.Host();
		MailTests.Send(host, ExchangeHost.Schema(), MailTests.FromSchema, ok);
		ExportedDocument sent = host.Tracked().First();
		bool settingsShown = false;

		MailTests.UseLocalServer(sendingEnabled: false);
		// With sending disabled, "Yes" accepts the offer to open settings, and the next form,
		// expected to be FrmMainSettings, is closed without changes.
		Documents(host, Click("repeatExportButton", sent), f => Dialogs.Click(f, "Yes"), f => { settingsShown = f is FrmMainSettings; f.Close(); });
		Assert.True(settingsShown);
		// No second message may arrive while sending is disabled.
		Assert.Single(MailTests.Inbox(sent.Address, 0));

		MailTests.UseLocalServer();
		Documents(host, Click("repeatExportButton", sent), ok);
		var messages = MailTests.Inbox(sent.Address, 2);
		Assert.Equal(2, messages.Count);
		// Both messages must carry the same DocumentGuid in their single attachment.
		Assert.All(messages, m => Assert.Equal(sent.DocumentGuid, MailTests.DocumentGuid(m.Attachments.Single())));
	}
}
