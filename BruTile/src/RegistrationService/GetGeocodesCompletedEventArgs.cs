using System.CodeDom.Compiler;

namespace BruTile.RegistrationService {

    /// <remarks/>
    [GeneratedCode("System.Web.Services", "4.8.4161.0")]
    public partial class GetGeocodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetGeocodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
