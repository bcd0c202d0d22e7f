using System;
using System.ComponentModel;
using System.Drawing.Text;

namespace Nevron.UI
{
	/// <summary>
	/// This object is used as a base class for all UI objects which support disposal.
	/// </summary>
	[Serializable]
	public abstract class NDisposableObject : IDisposable
	{
		#region Constructors
		/// <summary>
		/// The constructor calls the virtual InitializeDefault, so derived overrides run before
		/// their own constructor bodies; Constructing is true only during that call.
		/// </summary>
		public NDisposableObject()
		{
            this.m_bConstructing = true;
            this.InitializeDefault();
            this.m_bConstructing = false;
            this.m_bConstructed = true;
		}
        #endregion

        #region NonSerialized Fields

        /// <summary>
        /// Event storage is excluded from serialization, so it must be recreated through
        /// InitializeDefault after deserialization.
        /// </summary>
        [NonSerialized]
        internal EventHandlerList m_Events;

        [NonSerialized]
        internal bool m_bDisposing;

		[NonSerialized]
		internal bool m_bDisposed;

		[NonSerialized]
		internal bool m_bConstructing;

        [NonSerialized]
        internal bool m_bConstructed;

		/// <summary>
		/// A nesting counter rather than a flag: each LockEventFiring = true must be matched by one
		/// false before events fire again.
		/// </summary>
		[NonSerialized]
		internal int m_iLockEventFiringState;

        #endregion

        #region Static Fields

        private static readonly object s_DisposedKey = new object();

        #endregion

		#region Finalization

		~NDisposableObject()
		{
			// Dispose the objects deriving from this class.
			// This method does not pass true as an argument.
			this.Dispose(false);
		}

		#endregion

		#region IDisposable Implementation

		public void Dispose()
		{
			this.Dispose(true);
			// Prevent Garbage Collection of this object since it is already cleaned up by virtue of calling Dispose
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The guard makes repeated or re-entrant calls return at once, so PerformDispose runs at
		/// most once.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Prevent recursive disposal
			if(m_bDisposing || m_bDisposed)
				return;

			// Disposed is raised before any cleanup, while the event list still exists; handlers
			// see Disposing and IsDisposed as false.
			this.OnDisposed(EventArgs.Empty);

            this.m_bDisposing = true;
            this.PerformDispose();
            this.m_bDisposing = false;

			// The object has been destroyed successfuly
			this.m_bDisposed = true;
		}

		/// <summary>
		/// Overrides should call the base; after this, m_Events is null and adding or removing any
		/// event handler will throw.
		/// </summary>
		protected virtual void PerformDispose()
		{
			if(m_Events != null)
                m_Events.Dispose();

            this.m_Events = null;			
        }

		#endregion

		#region Event Handling Methods

		protected virtual void OnDisposed(EventArgs e)
		{
			// Suppressed while LockEventFiring holds; a dispose under lock raises no Disposed
			// event at all.
			if(m_iLockEventFiringState > 0)
				return;

			// m_Events is null if InitializeDefault was not run, for instance after
			// deserialization without it.
			EventHandler eh = m_Events[s_DisposedKey] as EventHandler;
			if (eh != null)
				eh(this, e);
		}

		#endregion

		#region Protected Methods

        /// <summary>
        /// <para>This methods is called from the constructor and sets all non serialized members to the default state 
        /// and initializes them</para>
        /// <para>Derived class should yield to the base class.</para></summary>
        protected virtual void InitializeDefault()
        {
            this.m_bDisposing = false;
            this.m_bDisposed = false;
            this.m_iLockEventFiringState = 0;
            this.m_Events = new EventHandlerList();
        }

		#endregion

        #region Events

        /// <summary>
        /// Occurs when the object is disposed.
        /// </summary>
        public event EventHandler Disposed
        {
            add
            {
                this.m_Events.AddHandler(s_DisposedKey, value);
            }
            remove
            {
                this.m_Events.RemoveHandler(s_DisposedKey, value);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of event handlers that are attached to this object.
        /// </summary>
        protected EventHandlerList Events
        {
            get
            {
                return this.m_Events;
            }
        }

        /// <summary>
        /// Gets if the object is in the process of disposing itself.
        /// </summary>
        [Browsable(false)]
        public bool Disposing
        {
            get
            {
                return this.m_bDisposing;
            }
        }

        /// <summary>
        /// Gets if the object has disposed itself
        /// </summary>
        [Browsable(false)]
        public bool IsDisposed
        {
            get
            {
                return this.m_bDisposed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object is constructing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Constructing
        {
            get
            {
                return this.m_bConstructing;
            }
        }

		/// <summary>
		/// Gets a value indicating whether the object has been constructed.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Constructed
		{
			get
			{
                return m_bConstructed;
			}
		}

        /// <summary>
        /// Locks and unlocks event firing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockEventFiring
        {
            get
            {
                return this.m_iLockEventFiringState > 0;
            }
            set
            {
                this.m_iLockEventFiringState = value ? 
                    this.m_iLockEventFiringState + 1 :
                    this.m_iLockEventFiringState - 1;
                // Clamp so extra unlocks cannot drive the counter negative; a single later lock
                // then re-enables locking.
                this.m_iLockEventFiringState = Math.Max(0, this.m_iLockEventFiringState);
            }
        }

		#endregion
    }
}
