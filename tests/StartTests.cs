/*
 * Tests the Start form from end to end: each test writes the contact text to a temporary file,
 * points OUTLOOK_CONTACTS at it, opens the form and reads results back from named controls. Phone
 * traffic goes to a Python script started on a port name, and the script's standard output is what
 * the form sent. A form timer closes and counts every other window, so dialogs never block a test.
 * The environment variable is shared by the whole process, which is why parallel test runs are
 * switched off.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OutlookBtCall;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    /// <summary>
    /// Each line has six semicolon-separated fields, and the fifth and sixth become the Telefon and
    /// Gsm columns. The line with no separators is not counted as a contact. The percent sign and
    /// apostrophes check that search text is matched as plain characters.
    /// </summary>
    const string Kontakty =
        "Jan;Kowalski;Kowalski i Syn;jan@kowalski.pl;22 123 45 67;601 200 300\n" +
        "Lista: zarząd\n" +
        "Anna;Nowak;Biuro 50%;anna@nowak.pl;;602100200\n" +
        "Piotr;Adamczyk;Firma 500;piotr@adamczyk.pl;12 345;\n" +
        "Ewa;O'Brien;Sklep 'Pod Lipą';ewa@example.com;;603300400\n";

    /// <summary>
    /// The script is found four folders above the test binaries' folder, so that folder layout must
    /// hold.
    /// </summary>
    static readonly string Telefony = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/phone/phone.py");
    /// <summary>
    /// Counts the windows closed by the timer in Otworz. xUnit creates a new instance for each
    /// test, so the count starts at zero every time.
    /// </summary>
    int komunikaty;

    Start Otworz()
    {
        string plik = Path.GetTempFileName();
        File.WriteAllText(plik, Kontakty);
        Environment.SetEnvironmentVariable("OUTLOOK_CONTACTS", plik);
        Start start = new Start();
        start.Show();
        // Handles the messages queued by Show, so each test starts from a settled form.
        Application.DoEvents();
        // A message box is modal: this closes it, and counts it.
        System.Windows.Forms.Timer zamykacz = new System.Windows.Forms.Timer { Interval = 200 };
        zamykacz.Tick += delegate
        {
            // ToList copies the open forms first, because Close changes Application.OpenForms
            // during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != start).ToList())
            {
                komunikaty++;
                form.Close();
            }
        };
        zamykacz.Start();
        // The timer lives only as long as the form, so it cannot tick into the next test.
        start.Disposed += delegate { zamykacz.Dispose(); };
        return start;
    }

    static Process Telefon(string port, string dalej = "")
    {
        Process telefon = Process.Start(new ProcessStartInfo("python3", "-u " + Telefony + " " + port + " " + dalej)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        });
        // Polls every 50 ms, at most 100 times (about 5 s), for a file named after the port in the
        // working directory. It returns even if that file never appears.
        for (int i = 0; i < 100 && !File.Exists(port); i++)
            Thread.Sleep(50);
        return telefon;
    }

    static string Zakoncz(Process telefon)
    {
        // Reading standard output to its end returns only once the script has closed it. The
        // trimmed text is the line that assertions compare, such as "COM42 <- ATDT 221234567;".
        Process.Start("kill", telefon.Id.ToString()).WaitForExit();
        return telefon.StandardOutput.ReadToEnd().Trim();
    }

    /// <summary>
    /// Searches child controls at any depth. Single throws when no control or more than one control
    /// has the name.
    /// </summary>
    static T Znajdz<T>(Form form, string nazwa) where T : Control
    {
        return (T)form.Controls.Find(nazwa, true).Single();
    }

    // Returns once caller ID has stopped listening, handling the window's messages meanwhile.
    static void Czekaj(Button przycisk)
    {
        // Runs at most 2000 rounds of 10 ms, about 20 s, then gives up silently and leaves the
        // failure to a later assertion.
        for (int i = 0; i < 2000 && !przycisk.Enabled; i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Convert.ToString turns an empty cell's null into "", so missing numbers compare as empty
    /// strings.
    /// </summary>
    static string[] Kolumna(Form form, string kolumna)
    {
        return Znajdz<DataGridView>(form, "DataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => Convert.ToString(r.Cells[kolumna].Value)).ToArray();
    }

    [Fact]
    public void LoadFillsTheGridSortedWithoutSpacesAndCountsContacts()
    {
        using (Start start = Otworz())
        {
            // Rows come out ordered by surname, whatever order the file uses.
            Assert.Equal(new[] { "Adamczyk", "Kowalski", "Nowak", "O'Brien" }, Kolumna(start, "Nazwisko"));
            // Spaces are removed, so "22 123 45 67" becomes "221234567" and "12 345" becomes
            // "12345". An empty field stays empty.
            Assert.Equal(new[] { "12345", "221234567", "", "" }, Kolumna(start, "Telefon"));
            Assert.Equal(new[] { "", "601200300", "602100200", "603300400" }, Kolumna(start, "Gsm"));
            StatusStrip status = Znajdz<StatusStrip>(start, "StatusStrip1");
            // The line with no semicolons is left out, so five lines give four contacts.
            Assert.Equal("Liczba kontaktów: 4", status.Items["ToolStripStatusLabel1"].Text);
        }
    }

    [Fact]
    public void SearchFiltersByTheCheckedModeAndMatchesPatternCharactersLiterally()
    {
        using (Start start = Otworz())
        {
            TextBox szukaj = Znajdz<TextBox>(start, "TextBoxSzukaj");
            szukaj.Text = "an";
            Assert.Equal(new[] { "Kowalski", "Nowak" }, Kolumna(start, "Nazwisko"));
            // Keeps exactly one row, so an apostrophe neither breaks the filter nor matches
            // everything.
            szukaj.Text = "O'B";
            Assert.Equal(new[] { "O'Brien" }, Kolumna(start, "Nazwisko"));

            // Keeps only the field containing "50%" and drops the one containing "500", so % is no
            // wildcard here.
            szukaj.Text = "50%";
            Znajdz<RadioButton>(start, "RadioButtonSzukajFirma").PerformClick();
            Assert.Equal(new[] { "Nowak" }, Kolumna(start, "Nazwisko"));
            szukaj.Text = "'Pod";
            Assert.Equal(new[] { "O'Brien" }, Kolumna(start, "Nazwisko"));

            // "2212" matches only once the spaces are gone from "22 123 45 67", and "6021" below
            // is found in the Gsm column, so this mode searches both phone columns.
            szukaj.Text = "2212";
            Znajdz<RadioButton>(start, "RadioButtonSzukajTelefon").PerformClick();
            Assert.Equal(new[] { "Kowalski" }, Kolumna(start, "Nazwisko"));
            szukaj.Text = "6021";
            Assert.Equal(new[] { "Nowak" }, Kolumna(start, "Nazwisko"));

            szukaj.Text = "example";
            Znajdz<RadioButton>(start, "RadioButtonSzukajEmail").PerformClick();
            Assert.Equal(new[] { "O'Brien" }, Kolumna(start, "Nazwisko"));
        }
    }

    [Fact]
    public void ShowAllClearsTheSearch()
    {
        using (Start start = Otworz())
        {
            TextBox szukaj = Znajdz<TextBox>(start, "TextBoxSzukaj");
            szukaj.Text = "Nowak";
            Assert.Single(Kolumna(start, "Nazwisko"));
            Znajdz<RadioButton>(start, "RadioButtonWszystkie").PerformClick();
            Assert.Equal("", szukaj.Text);
            Assert.Equal(4, Kolumna(start, "Nazwisko").Length);
        }
    }

    [Fact]
    public void CallerIdShowsTheCallersContactOrNoNumber()
    {
        using (Start start = Otworz())
        {
            // The box holds only the number, and the form dials or listens on COM41, the name the
            // script is started on.
            Znajdz<TextBox>(start, "TextBoxPortGsm").Text = "41";
            Process telefon = Telefon("COM41", "--caller 601200300");
            Button przycisk = Znajdz<Button>(start, "ButtonBtKtoDzwoni");
            przycisk.PerformClick();
            // The click returns to the window while caller ID still listens.
            Assert.False(przycisk.Enabled);
            Assert.False(Znajdz<TextBox>(start, "TextBoxPortGsm").Enabled);
            Czekaj(przycisk);
            Zakoncz(telefon);
            // A caller number switches the search to phone mode, puts that number in the box and
            // leaves one row.
            Assert.True(Znajdz<RadioButton>(start, "RadioButtonSzukajTelefon").Checked);
            Assert.Equal("601200300", Znajdz<TextBox>(start, "TextBoxSzukaj").Text);
            Assert.Equal(new[] { "Kowalski" }, Kolumna(start, "Nazwisko"));

            // An empty caller argument makes the form write "Brak numeru" into the search box.
            telefon = Telefon("COM41", "--caller \"\"");
            przycisk.PerformClick();
            Czekaj(przycisk);
            Zakoncz(telefon);
            Assert.Equal("Brak numeru", Znajdz<TextBox>(start, "TextBoxSzukaj").Text);
            Assert.Equal(0, komunikaty);
        }
    }

    [Fact]
    public void CallerIdOnAWrongPortShowsTheErrorAndEnablesTheButtonAgain()
    {
        using (Start start = Otworz())
        {
            Znajdz<TextBox>(start, "TextBoxPortGsm").Text = "49";
            Button przycisk = Znajdz<Button>(start, "ButtonBtKtoDzwoni");
            przycisk.PerformClick();
            // No script runs on COM49. The error dialog opens and is closed by the timer before
            // PerformClick returns, so the count is already 1.
            Assert.Equal(1, komunikaty);
            Assert.True(przycisk.Enabled);
            Assert.Equal("Bluetooth Kto dzwoni?", przycisk.Text);
        }
    }

    string Wybierz(string polePortu, string numerPortu, string kolumna, string pozycja)
    {
        using (Start start = Otworz())
        {
            Znajdz<TextBox>(start, polePortu).Text = numerPortu;
            DataGridView grid = Znajdz<DataGridView>(start, "DataGridView1");
            // Row 0 has Telefon "12345" and an empty Gsm. A dialed 221234567 or 601200300
            // therefore proves that the handler used the right-clicked row 1 and not the current
            // row.
            grid.CurrentCell = grid.Rows[0].Cells["Nazwisko"];
            // A right-click on .NET raises CellMouseDown and leaves the current cell as it was.
            typeof(DataGridView).GetMethod("OnCellMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] {
                new DataGridViewCellMouseEventArgs(grid.Columns[kolumna].Index, 1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
            // Started after the right-click and before the menu click, so the port exists when the
            // form dials.
            Process telefon = Telefon("COM" + numerPortu);
            grid.Columns[kolumna].ContextMenuStrip.Items[pozycja].PerformClick();
            return Zakoncz(telefon);
        }
    }

    [Fact]
    public void LandlineDialsTheCurrentNumberOnTheTelefonPort()
    {
        // ATDT is the AT tone-dial command, and the trailing semicolon keeps the modem in command
        // mode, as for a voice call.
        Assert.Equal("COM42 <- ATDT 221234567;", Wybierz("TextBoxPortTel", "42", "Telefon", "ToolStripMenuItemStacjonarny"));
    }

    [Fact]
    public void MobileDialsTheCurrentNumberOnTheBluetoothPort()
    {
        // Same row as above, but its Gsm value is dialed on the port typed into TextBoxPortGsm.
        Assert.Equal("COM43 <- ATDT 601200300;", Wybierz("TextBoxPortGsm", "43", "Gsm", "ToolStripMenuItemKomorka"));
    }
}
