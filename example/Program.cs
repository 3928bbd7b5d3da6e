// The start: SimpleNotepad on the stand-in phone, from its main page.
var app = new SimpleNotepad.App();
Microsoft.Phone.Phone.Run(app, app.RootFrame, "/MainPage.xaml");
