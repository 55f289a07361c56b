/*
 * Tests sending by e-mail against a local SMTP/POP3 server, reading the delivered messages back
 * from maildir folders on disk. Host gives each test's workers unique names and addresses, and
 * UseLocalServer points the add-in's mail settings at that server. Send runs the ribbon command
 * with handlers for the schema chooser, the recipients form and any later dialogs. Inbox then
 * polls the recipient's folder until the expected messages arrive, and the attachments are decoded
 * to temporary files so their document GUID can be compared with the tracked document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galnevik.SpreadsheetInterop;
using Microsoft.Office.Interop.MSProject;
using MimeKit;
using ProjectCommunicator.ExcelExchange;
using ProjectCommunicator.ExcelExchange.Schema;
using ProjectCommunicator.Settings;
using Xunit;

/// <summary>
/// Send by e-mail against the local mail server (scripts/mailserver.sh): mail to the manager lands in his
/// mailbox, mail to any other address in a folder of its own under the outbox.
/// </summary>
[Collection("Dialogs")]
public class MailTests
{
	/// <summary>
	/// Inbox reads the manager's mail from the first folder. Every other address has its own folder
	/// under the outbox.
	/// </summary>
	internal const string Maildir = "/var/mail/planbridge/", Outbox = "/var/mail/outbox/", Manager = "planbridge@localhost";
	internal static readonly Action<Form> ok = f => Dialogs.Click(f, "OK");

	/// <summary>The exchange host with the e-mail settings on the local server; its workers get names and
	/// addresses of this test's own.</summary>
	internal static ExchangeHost Host()
	{
		var host = new ExchangeHost();
		// The eight-character random tag makes every resource name, and the address built from it,
		// unique to this test. Messages left by earlier runs in the same folders therefore cannot
		// be counted.
		string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		foreach (Resource r in host.Project.Resources)
		{
			r.Name += tag;
			r.EMailAddress = r.Name + "@example.com";
		}
		UseLocalServer();
		return host;
	}

	/// <summary>
	/// The sending password can be overridden, so one test can fail the SMTP login. Receiving
	/// always uses the right credentials.
	/// </summary>
	internal static void UseLocalServer(bool sendingEnabled = true, string password = "planbridge")
	{
		MainSettingsManager.Settings.EmailClient = new EmailClientSettings
		{
			SendingEnabled = sendingEnabled,
			ReceivingEnabled = true,
			Sending = new SendingSettings { Protocol = "smtp", Server = "127.0.0.1", Port = 2525, Login = "planbridge", Password = password, FromAddress = Manager },
			Receiving = new ReceivingSettings { Protocol = "pop3", Server = "127.0.0.1", Port = 1110, Login = "planbridge", Password = "planbridge" },
		};
	}

	internal static string Address(string who)
	{
		// A fresh GUID per call gives each recipient a folder that starts out empty.
		return who + "-" + Guid.NewGuid().ToString("N") + "@example.com";
	}

	/// <summary>A schema of the tasks' durations, one document for the whole project.</summary>
	internal static ExchangeSchema Durations()
	{
		var schema = new ExchangeSchema("Durations") { Fields = new[] { new FieldSettings("Duration", PjField.pjTaskDuration, false, false) } };
		// The schema is added to the manager's list so the schema chooser can offer it. It is only
		// written to disk if some other code saves the list.
		ExchangeSchemasManager.Schemas.Add(schema);
		return schema;
	}

	/// <summary>Fixed recipients typed into the recipients form.</summary>
	internal static Action<Form> To(string addresses)
	{
		return f =>
		{
			// Choosing fixed addresses must come before the text is typed and the send button
			// pressed. The form then sends to the typed list instead of the schema's own
			// recipients.
			Dialogs.Find<RadioButton>(f, "fixedEmails").Checked = true;
			Dialogs.Find<TextBox>(f, "fixedEmailsBox").Text = addresses;
			Dialogs.Find<Button>(f, "sendButton").PerformClick();
		};
	}

	/// <summary>
	/// Pressing send without choosing fixed addresses leaves the default, which sends to the
	/// recipients the schema itself provides.
	/// </summary>
	internal static readonly Action<Form> FromSchema = f => Dialogs.Find<Button>(f, "sendButton").PerformClick();

	/// <summary>Send by e-mail with the schema, the recipients form's answer and the dialogs that follow.</summary>
	internal static void Send(ExchangeHost host, ExchangeSchema schema, Action<Form> recipients, params Action<Form>[] then)
	{
		// The handlers answer, in order, the schema chooser, the recipients form and then the
		// dialogs given in then.
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("SendByEmail"), new[] { ExchangeHost.Choose(schema), recipients }.Concat(then).ToArray());
	}

	/// <summary>The messages delivered to an address (from one sender, if given), waiting up to 10 s for the
	/// expected number.</summary>
	internal static List<MimeMessage> Inbox(string address, int expected = 1, string from = null)
	{
		string dir = address == Manager ? Maildir : Outbox + address + "/";
		List<MimeMessage> found = null;
		// Scans up to 50 times with a 200 ms sleep after each pass, about 10 s in all. It stops as
		// soon as enough messages are found. The loop always runs at least once, so found is never
		// null on return. With expected set to 0 it stops after the first pass, and after a
		// timeout it returns whatever it found.
		for (int i = 0; i < 50 && (found == null || found.Count < expected); i++, Thread.Sleep(200))
			found = new[] { "new", "cur" }.Where(d => Directory.Exists(dir + d)).SelectMany(d => Directory.GetFiles(dir + d))
				.Select(f => MimeMessage.Load(f)).Where(m => from == null || m.From.Mailboxes.Any(a => a.Address == from)).ToList();
		return found;
	}

	internal static string Save(MimeEntity attachment)
	{
		string path = Path.GetTempFileName();
		using (var f = File.Create(path))
			((MimePart)attachment).Content.DecodeTo(f);
		return path;
	}

	/// <summary>The document GUID inside an attached workbook.</summary>
	internal static Guid DocumentGuid(MimeEntity attachment)
	{
		// Only the document properties are loaded, not the sheet data, which is enough to read the
		// GUID export stamped into the workbook.
		return SpreadsheetReader.GetDocumentProperties(OXMLReader.LoadWithoutData(Save(attachment))).DocumentGuid;
	}

	[Fact]
	public void SendByEmailDeliversOneMessagePerAddressAndTracksThePackage()
	{
		ExchangeHost host = Host();
		string a = Address("a"), b = Address("b");

		// Two addresses separated by a semicolon must produce one message for each address, but
		// only one tracked document whose address keeps the typed list.
		Send(host, Durations(), To(a + "; " + b), ok);

		ExportedDocument doc = host.Tracked().Single();
		Assert.IsType<EmailExchangeType>(doc.ExchangeType);
		Assert.Equal(a + "; " + b, doc.Address);
		foreach (string address in new[] { a, b })
		{
			// Each address gets exactly one message with exactly one attachment. The attachment is
			// named after the project file, and carries the tracked document's GUID.
			var attachment = (MimePart)Assert.Single(Assert.Single(Inbox(address)).Attachments);
			Assert.Equal(Path.GetFileNameWithoutExtension(host.Project.Name) + ".xlsx", attachment.FileName);
			Assert.Equal(doc.DocumentGuid, DocumentGuid(attachment));
		}
	}

	[Fact]
	public void AFailedLaterWorkerKeepsTheEarlierSentDocumentTracked()
	{
		ExchangeHost host = Host();
		Resource ivanov = host.Project.Resources.Cast<Resource>().First(), petrov = host.Project.Resources.Cast<Resource>().Last();
		// The doubled at-sign makes sending to the second worker fail after the first worker's
		// message has gone out.
		petrov.EMailAddress = "petrov@@example.com";

		Send(host, ExchangeHost.Schema(), FromSchema, ok);

		Assert.Single(Inbox(ivanov.EMailAddress));
		Assert.Equal(ivanov.Name, host.Tracked().Single().Recepient);
		// The failed worker's workbook, named with a suffix of the worker's name, must not be left
		// behind in the temporary folder.
		Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "*_" + petrov.Name + ".xlsx"));
	}

	[Fact]
	public void WrongPasswordWarnsOfTheLoginAndSendsNothing()
	{
		ExchangeHost host = Host();
		UseLocalServer(password: "wrong");
		string a = Address("a"), warning = null;

		// The warning handler records the message box text before pressing OK. The prefix check
		// uses the add-in's own wording.
		Send(host, Durations(), To(a), f => { warning = Dialogs.Text(f); ok(f); });

		Assert.StartsWith("Ошибка авторизации", warning);
		// Expecting zero messages makes Inbox read the folder once. The folder must be empty and
		// nothing may be tracked.
		Assert.Empty(Inbox(a, 0));
		Assert.Empty(host.Tracked());
	}

	[Fact]
	public void WithSendingDisabledTheButtonOffersTheSettingsForm()
	{
		ExchangeHost host = Host();
		UseLocalServer(sendingEnabled: false);
		bool settingsShown = false;

		// With sending disabled, answering Yes to the first prompt must open the main settings
		// form, which the second handler records and closes.
		Dialogs.Run(() => host.AddIn.Ribbon.OnAction("SendByEmail"),
			f => Dialogs.Click(f, "Yes"),
			f => { settingsShown = f is FrmMainSettings; f.Close(); });

		Assert.True(settingsShown);
	}

	[Fact]
	public void TheRecipientsFormRefusesEmptyFixedAddresses()
	{
		ExchangeHost host = Host();
		bool sendEnabled = true;

		Send(host, Durations(), f =>
		{
			Dialogs.Find<RadioButton>(f, "fixedEmails").Checked = true;
			// With fixed addresses chosen and the box left untouched, the send button must stay
			// disabled. The form is closed so the command returns.
			sendEnabled = Dialogs.Find<Button>(f, "sendButton").Enabled;
			f.Close();
		});

		Assert.False(sendEnabled);
	}

	[Fact]
	public void FromTheDistributionEachWorkerGetsHisOwnAndOneWithoutAddressIsSkipped()
	{
		ExchangeHost host = Host();
		Resource ivanov = host.Project.Resources.Cast<Resource>().First(), petrov = host.Project.Resources.Cast<Resource>().Last();
		// The second worker has no address, so the distribution sends only to the first. It also
		// raises the warning that the third argument answers before the final OK.
		petrov.EMailAddress = string.Empty;
		string warning = null;

		Send(host, ExchangeHost.Schema(), FromSchema, f => { warning = Dialogs.Text(f); ok(f); }, ok);

		var attachment = (MimePart)Assert.Single(Assert.Single(Inbox(ivanov.EMailAddress)).Attachments);
		// Distribution attachments carry the worker's name as a suffix, unlike the single
		// project-named file sent to fixed addresses.
		Assert.EndsWith("_" + ivanov.Name + ".xlsx", attachment.FileName);
		Assert.StartsWith("Электронный адрес не задан", warning);
		Assert.Equal(ivanov.Name, host.Tracked().Single().Recepient);
	}
}
