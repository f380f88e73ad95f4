/*
 * Base user control for action editors: it keeps the service provider passed to its constructor
 * and raises three events through protected helpers that derived controls call. The events are a
 * plain change notice, an error report carrying the control at fault and a message, and an
 * error-skip notice.
 */
using System;
using System.Windows.Forms;

namespace SyvaRex.PopMonger.Actions {
    public partial class ParentActionControl : UserControl {
        public EventHandler ControlChange;
        public EventHandler<ErrorSendEventArgs> ErrorOcurEvent;
        public EventHandler ErrorSkipEvent;

        protected IServiceProvider _serviceProvider;
        protected bool _waitCall;

        public ParentActionControl() {
        }

        public ParentActionControl( IServiceProvider serviceProvider ) {
            this.InitializeComponent();
            _serviceProvider = serviceProvider;
        }

        protected void OnControlChange() {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation.
            var change = ControlChange;
            if( change != null ) {
                change( this, new EventArgs() );
            }
        }

        protected void OnErrorSkip() {
            var skipEvent = ErrorSkipEvent;
            if( skipEvent != null ) {
                skipEvent( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Subscribers receive both the failing control and its message in one ErrorSendEventArgs.
        /// </summary>
        protected void OnErrorOcur( Control control, string message ) {
            var ocurEvent = ErrorOcurEvent;
            if( ocurEvent != null ) {
                ocurEvent( this, new ErrorSendEventArgs( control, message ) );
            }
        }

        /// <summary>
        /// Empty by default; subclasses override it to reset their inputs.
        /// </summary>
        public virtual void SetDefaultValues() {
        }

        /// <summary>
        /// Read-only outside the class hierarchy; only this class and its subclasses can change
        /// _waitCall.
        /// </summary>
        public bool WaitCall {
            get {
                return _waitCall;
            }
        }
    }

    /// <summary>
    /// Both values can be given to the constructor or set later through the properties.
    /// </summary>
    [Serializable]
    public class ErrorSendEventArgs : EventArgs {

        public ErrorSendEventArgs() {
        }

        public ErrorSendEventArgs( Control control, string message ) {
            _control = control;
            _message = message;
        }

        private string _message;
        public string Message {
            get {
                return _message;
            }
            set {
                _message = value;
            }
        }

        private Control _control;
        public Control Control {
            get {
                return _control;
            }
            set {
                _control = value;
            }
        }
    }
}
