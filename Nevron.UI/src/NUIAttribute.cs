/*
 * Adds cancellable PropertyChanging and PropertyChanged events to an NAttribute by overriding its
 * two change hooks. Handlers for both events live in one EventHandlerList under two static key
 * objects. Each override first takes the base result, then looks up and invokes the combined
 * delegate for its key. The list is not serialized, so it is rebuilt after deserialization, and
 * ClearEvents disposes it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show an attribute of this type as an
    /// expandable node with its own properties.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class NUIAttribute : NAttribute
    {
        #region Constructors

        public NUIAttribute()
        {
            // The field is not serialized, so OnDeserialized sets it up again.
            this.m_Events = new EventHandlerList();
        }

        /// <summary>
        /// Runs after the formatter has filled the fields; because the constructor is skipped on
        /// deserialization, this is where a restored object gets its m_Events.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            this.m_Events = new EventHandlerList();
        }

        #endregion

        #region Fields

        [NonSerialized]
        internal EventHandlerList m_Events;

        #endregion

        #region Static Fields

        /// <summary>
        /// Keys are compared by reference, so these two objects keep the events apart inside one
        /// list; all instances share them, while each instance has its own handlers.
        /// </summary>
        private static readonly object s_PropertyChangingKey = new object();
        private static readonly object s_PropertyChangedKey = new object();
        #endregion

        #region Events

        /// <summary>
        /// 	<para>Occurs when the a property is about to change</para>
        /// </summary>
        public event NPropertyChangingEventHandler PropertyChanging
        {
            add
            {
                this.m_Events.AddHandler(s_PropertyChangingKey, value);
            }
            remove
            {
                this.m_Events.RemoveHandler(s_PropertyChangingKey, value);
            }
        }

        /// <summary>
        /// 	<para>Occurs when a property has been changed.</para>
        /// </summary>
        public event NPropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this.m_Events.AddHandler(s_PropertyChangedKey, value);
            }

            remove
            {
                this.m_Events.RemoveHandler(s_PropertyChangedKey, value);
            }
        }

        #endregion

        /// <summary>
        /// After this, adding, removing or firing handlers uses a disposed list.
        /// </summary>
        public void ClearEvents()
        {
            this.m_Events.Dispose();
        }

        #region Event Handling Methods

        /// <summary>
        /// A cancel from a handler overrides the base result; with no handlers the base result
        /// stands.
        /// </summary>
        protected override bool OnPropertyChanging(string propertyName, object newValue)
        {
            bool retVal = base.OnPropertyChanging(propertyName, newValue);

            NPropertyChangingEventHandler pch = this.m_Events[s_PropertyChangingKey] as NPropertyChangingEventHandler;
            if (pch == null)
                return retVal;

            NPropertyChangingEventArgs e = new NPropertyChangingEventArgs(propertyName, newValue);
            // All handlers get the same args object, and the flag is read once after they have all
            // run, so its final value decides. Example: a base result of true with one cancelling
            // handler gives false; a base result of false stays false whatever the handlers do.
            pch(this, e);

            if (e.m_bCancel)
                return false;

            return retVal;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            NPropertyChangedEventHandler pch = this.m_Events[s_PropertyChangedKey] as NPropertyChangedEventHandler;
            if (pch == null)
                return;

            NPropertyChangedEventArgs e = new NPropertyChangedEventArgs(propertyName);
            pch(this, e);
        }
        #endregion
    }
}
