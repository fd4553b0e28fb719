namespace Bravinex.eHealthPlatform.IK.MessagesService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]

    public delegate void GetAnnouncementsCompletedEventHandler(object sender, GetAnnouncementsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]

    public delegate void SubmitSignedAnnouncementCompletedEventHandler(object sender, SubmitSignedAnnouncementCompletedEventArgs e);
}
