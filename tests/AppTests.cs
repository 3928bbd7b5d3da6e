using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Microsoft.Phone;
using SimpleNotepad;
using Xunit;

/// <summary>Runs the app on the stand-in phone as a user would; each test starts with no saved notes.</summary>
public class AppTests
{
    /// <summary>
    /// Matches the list page's app-bar buttons, which Print writes after the list rows. The
    /// trailing $ also requires that the list page was the last screen printed before the input ran
    /// out.
    /// </summary>
    private const string Bar = "\\(show\\)\n\\(delete\\)\n\\(new\\)\n\\(edit\\)\n$";

    public AppTests()
    {
        IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("notatki.xml");
        App.notes = new ObservableCollection<App.Dane>();
    }

    private static string Run(params string[] commands)
    {
        var output = new StringWriter();
        // A run ends when the commands are used up, because ReadLine then returns null. A
        // confirmation box reads its answer from the same input, so a script can put "ok" or
        // another word right after a delete tap.
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Console.SetOut(output);
        var app = new App();
        Phone.Run(app, app.RootFrame, "/MainPage.xaml");
        return output.ToString();
    }

    private static string[] Add(string title, string note)
    {
        // Opens the add page from the main page, fills the title and content boxes and taps add.
        return new[] { "tap add note", "type Tytul " + title, "type WNote " + note, "tap add" };
    }

    [Fact]
    public void StartsOnTheMainPageAndSavesOnBack()
    {
        Assert.Equal("== MainPage\n(add note)\n(show notes)\n", Run("back"));
        Assert.True(IsolatedStorageFile.GetUserStoreForApplication().FileExists("notatki.xml"));
    }

    [Fact]
    public void AddNoteChecksTitleAndContent()
    {
        // "type Tytul" with no text empties the box, because Do sets "" when a command has only
        // two words. The eleven-character title is one over the limit the message names.
        string output = Run("tap add note", "tap add", "type Tytul abc", "tap add", "type Tytul", "type WNote x", "tap add",
            "type Tytul 12345678901", "tap add", "type Tytul Shop", "tap add");
        Assert.Matches("! You have to enter a title and a note content\n(?s).*! You have to enter a note content\n.*"
            + "! You have to enter a title\n.*! Title can have max 10 characters\n.*\\(add\\)\n== MainPage\n", output);
        Assert.Equal("Shop x", string.Join(" ", App.notes.Select(note => note.Title + " " + note.Note)));
    }

    [Fact]
    public void ListsNotesInOrderAndAddsFromTheList()
    {
        Assert.EndsWith("! There is no notes.\n== MainPage\n(add note)\n(show notes)\n", Run("tap show notes"));
        string output = Run([.. Add("A", "a"), "tap show notes", "tap new", "type Tytul B", "type WNote b", "tap add"]);
        Assert.Matches($"== ListOfNotes\n  0: A {App.notes[0].Godzina}  -+ \n  1: B {App.notes[1].Godzina}  -+ \n" + Bar, output);
    }

    [Fact]
    public void DeletesTheSelectedNoteOnlyWhenConfirmed()
    {
        string output = Run([.. Add("A", "a"), .. Add("B", "b"), .. Add("C", "c"), "tap show notes", "tap delete",
            "select 1", "tap delete", "no", "tap delete", "ok"]);
        Assert.Contains("! Choose the note you want to delete\n", output);
        Assert.Contains("! Note deleting: Are you sure?\n== ListOfNotes\n  0: A", output);
        Assert.Matches("  0: A .*\n  1: C .*\n" + Bar, output);
    }

    [Fact]
    public void KeepsTheNotesBetweenRuns()
    {
        Run([.. Add("A", "a"), "back"]);
        // App.notes is replaced between runs, so the notes a later run lists are not left over in
        // memory.
        App.notes = new ObservableCollection<App.Dane>();
        // Deactivated saves B, and Activated loads new copies of the notes, so the selection is gone.
        Assert.Contains("(edit)\n== ListOfNotes\n  0: A", Run([.. Add("B", "b"), "tap show notes", "select 0", "start", "select 0", "tap delete", "ok"]));
        App.notes = new ObservableCollection<App.Dane>();
        Assert.Matches("== ListOfNotes\n  0: B .*\n" + Bar, Run("tap show notes"));
    }

    [Fact]
    public void ShowsTheSelectedNote()
    {
        string output = Run([.. Add("A", "a"), .. Add("B", "b"), "tap show notes", "tap show", "select 1", "tap show", "back",
            "select 0", "tap delete", "ok", "select 0", "tap delete", "ok", "tap show"]);
        Assert.Contains("! Choose note first\n", output);
        Assert.Matches("== Pokaz\nB\nb\nCreate Date: .+ UTC\n== ListOfNotes\n  0: A", output);
        Assert.Matches("! There is no notes to show\n== ListOfNotes\n" + Bar, output);
    }

    [Fact]
    public void EditsTheSelectedNote()
    {
        string output = Run([.. Add("A", "a"), .. Add("B", "b"), "tap show notes", "tap edit", "select 1", "tap edit",
            "type title New", "type content fresh", "tap save", "tap show", "back",
            "select 0", "tap delete", "ok", "select 0", "tap delete", "ok", "tap edit"]);
        Assert.Contains("! Choose note first\n", output);
        Assert.Contains("== Edit\n1\ntitle: [B]\ncontent: [b]\n", output);
        // The mark on row 1 shows that saving returns to the list with the edited note still
        // selected.
        Assert.Matches("\\(save\\)\n== ListOfNotes\n  0: A .*\n\\* 1: New ", output);
        Assert.Matches("== Pokaz\nNew\nfresh\nCreate Date: .+ UTC\n== ListOfNotes", output);
        Assert.Matches("! There is no notes to edit\n== ListOfNotes\n" + Bar, output);
    }
}
