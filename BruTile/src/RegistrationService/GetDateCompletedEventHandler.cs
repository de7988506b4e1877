using System.CodeDom.Compiler;

namespace BruTile.RegistrationService {

    /// <remarks/>
    [GeneratedCode("System.Web.Services", "4.8.4161.0")]
    public delegate void GetDateCompletedEventHandler(object sender, GetDateCompletedEventArgs e);
}
