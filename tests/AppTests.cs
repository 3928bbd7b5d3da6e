using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone;
using SimpleNotepad;
using Xunit;

/// <summary>Runs the app on the stand-in phone as a user would; each test starts with no saved notes.</summary>
public class AppTests
{
    public AppTests()
    {
        IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("notatki.xml");
        App.notes = new ObservableCollection<App.Dane>();
    }

    private static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Console.SetOut(output);
        var app = new App();
        Phone.Run(app, app.RootFrame, "/MainPage.xaml");
        return output.ToString();
    }

    [Fact]
    public void StartsOnTheMainPageAndSavesOnBack()
    {
        Assert.Equal("== MainPage\n(add note)\n(show notes)\n", Run("back"));
        Assert.True(IsolatedStorageFile.GetUserStoreForApplication().FileExists("notatki.xml"));
    }
}
