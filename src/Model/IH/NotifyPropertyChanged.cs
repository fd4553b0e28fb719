/*
 * Declares a marker attribute for classes and adds change notification to five generated IH data
 * classes. Each partial part merges with its generated declaration of the same name. Every part
 * follows the same pattern: a PropertyChanged event and a protected RaisePropertyChanged that does
 * nothing when no handler is attached.
 */
using System;
using System.ComponentModel;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    /// <summary>
    /// Marks a generated data class of Ws.cs whose property setters raise PropertyChanged through
    /// RaisePropertyChanged. The members it stands for are the partial parts below, written as
    /// svcutil writes them for data binding.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NotifyPropertyChangedAttribute : Attribute
    {
    }

    public partial class requestContextOrganization
    {
        /// <summary>
        /// Stays null until a handler subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reads the event into a local before the null test, so a handler removed on another
            // thread between the test and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                // The sender is this object, and the argument carries the changed property's name
                // as given.
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public partial class ihException
    {
        /// <summary>
        /// Same pattern as requestContextOrganization. The exception data class raises changes for
        /// its own properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public partial class xdsSignedDocumentHandleDocumentId
    {
        /// <summary>
        /// Same event and raise pattern, for the document id part of a signed document handle.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public partial class xdsSignedDocumentHandleSignatureId
    {
        /// <summary>
        /// Same pattern, for the signature id part.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public partial class xdsSignedDocumentHandleSigna
    {
        /// <summary>
        /// Same pattern, for the class named xdsSignedDocumentHandleSigna.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
