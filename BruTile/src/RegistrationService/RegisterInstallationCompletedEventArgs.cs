using System.CodeDom.Compiler;

namespace BruTile.RegistrationService {

    /// <remarks/>
    [GeneratedCode("System.Web.Services", "4.8.4161.0")]
    public partial class RegisterInstallationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal RegisterInstallationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
