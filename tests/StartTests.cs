using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OutlookBtCall;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    const string Kontakty =
        "Jan;Kowalski;Kowalski i Syn;jan@kowalski.pl;22 123 45 67;601 200 300\n" +
        "Lista: zarząd\n" +
        "Anna;Nowak;Biuro 50%;anna@nowak.pl;;602100200\n" +
        "Piotr;Adamczyk;Firma 500;piotr@adamczyk.pl;12 345;\n" +
        "Ewa;O'Brien;Sklep 'Pod Lipą';ewa@example.com;;603300400\n";

    static Start Otworz()
    {
        string plik = Path.GetTempFileName();
        File.WriteAllText(plik, Kontakty);
        Environment.SetEnvironmentVariable("OUTLOOK_CONTACTS", plik);
        Start start = new Start();
        start.Show();
        Application.DoEvents();
        return start;
    }

    static T Znajdz<T>(Form form, string nazwa) where T : Control
    {
        return (T)form.Controls.Find(nazwa, true).Single();
    }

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
            Assert.Equal(new[] { "Adamczyk", "Kowalski", "Nowak", "O'Brien" }, Kolumna(start, "Nazwisko"));
            Assert.Equal(new[] { "12345", "221234567", "", "" }, Kolumna(start, "Telefon"));
            Assert.Equal(new[] { "", "601200300", "602100200", "603300400" }, Kolumna(start, "Gsm"));
            StatusStrip status = Znajdz<StatusStrip>(start, "StatusStrip1");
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
            szukaj.Text = "O'B";
            Assert.Equal(new[] { "O'Brien" }, Kolumna(start, "Nazwisko"));

            szukaj.Text = "50%";
            Znajdz<RadioButton>(start, "RadioButtonSzukajFirma").PerformClick();
            Assert.Equal(new[] { "Nowak" }, Kolumna(start, "Nazwisko"));
            szukaj.Text = "'Pod";
            Assert.Equal(new[] { "O'Brien" }, Kolumna(start, "Nazwisko"));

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
}
