using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.CompilerServices;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// The NNodeEventSinkService class is responsible for broadcasting INNode events 
	/// to application listeners. The events that the service catches are:
	/// 
	///		NodePropertyChanging
	///		NodePropertyChanged
	///		NodeInserted
	///		NodeRemoved
	///		NodeIndexChanged
	///		
	///		NodeAttributePropertyChanging
	///		NodeAttributePropertyChanged
	///		NodeAttributeChanged
	///		
	///	To associate node event listeners use the AddNodeEventListener and the 
	///	RemoveNodeEventListener methods. To associate broadcasted node event listeners 
	///	(using this service) subscribe to the service events, that is: 
	///	
	///		NodePropertyChanging 
	///		NodePropertyChanged
	///		NodeInserted
	///		NodeRemoved
	///		NodeIndexChanged
	///		
	///		NodeAttributePropertyChanging
	///		NodeAttributePropertyChanged
	///		NodeAttributeChanged
	///		
	/// </summary>
	public class NNodeEventSinkService : NService
	{
		#region Constructors / Destructor
		/// <summary>
		/// Initializes a new instance of the NNodeEventSinkService service
		/// </summary>
		public NNodeEventSinkService() : base(NFR.ServiceNodeEventSink, true)
		{
			this.Initialize();
		}
		/// <summary>
        /// Initializes a new instance of the NNodeEventSinkService service with a given name and start mode
		/// </summary>
		/// <param name="name">The name of the service</param>
		/// <param name="started">True to start the service on application load, false otherwise</param>
        public NNodeEventSinkService(string name, bool started) : base(name, started)
		{
			this.Initialize();
		}

		#endregion 

		#region Public Events

		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a NodePropertyChanging event
		/// </summary>
		public event NodePropertyCancelEventHandler NodePropertyChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodePropertyChanging, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodePropertyChanging, value);
			}
		}
		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a NodePropertyChanged event
		/// </summary>
		public event NodePropertyEventHandler NodePropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodePropertyChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodePropertyChanged, value);
			}
		}
		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a NodeInserted event
		/// </summary>
		public event ChildNodeEventHandler NodeInserted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodeInserted, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodeInserted, value);
			}
		}
		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a NodeRemoved event
		/// </summary>
		public event ChildNodeEventHandler NodeRemoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodeRemoved, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodeRemoved, value);
			}
		}
		
		public event ChildNodeEventHandler NodeIndexChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodeIndexChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodeIndexChanged, value);
			}
		}

		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a 
		/// NodeAttributePropertyChanging event
		/// </summary>
		public event NodeAttributePropertyCancelEventHandler NodeAttributePropertyChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodeAttributePropertyChanging, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodeAttributePropertyChanging, value);
			}
		}

		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a 
		/// NodeAttributePropertyChanged event
		/// </summary>
		public event NodeAttributePropertyEventHandler NodeAttributePropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodeAttributePropertyChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodeAttributePropertyChanged, value);
			}
		}
		/// <summary>
		/// Event sink for nodes to use the broadcast service to notify all listeners of a NodeAttributeChanged event
		/// </summary>
		public event NodeAttributeEventHandler NodeAttributeChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_BroadcastedEvents.AddDelegate(NNodeEventSinkService.keyNodeAttributeChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_BroadcastedEvents.RemoveDelegate(NNodeEventSinkService.keyNodeAttributeChanged, value);
			}
		}

		#endregion

		#region Node Filtering Services

		[ DefaultValue (null)]
		[ Browsable (false)]
		public INFilter NodeFilter
		{
			get
			{	
				return this.m_NodeFilter;
			}
			set
			{	
				this.m_NodeFilter = value;
			}
		}

		#endregion

		#region Firing Event Related Code

		public virtual bool FireNodePropertyChanging (INNode node, string propertyName, object newValue)
		{
			// While stopped or paused the change is allowed without raising any events, so true is
			// returned.
			if (this.Status != ServiceStatus.Started)
                return true;
            
            // The filter is applied only to the node, or to the parent for child events; a node it
            // rejects gets no event on either the per-node or the broadcast listeners.
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(node))
                return true;

			NNodePropertyCancelEventArgs eventArgs = new NNodePropertyCancelEventArgs (node, propertyName, newValue);
			
			// Per-node listeners run before broadcast listeners and share the same args, so a
			// broadcast listener sees a Cancel already set by a node listener and can reset it.
			NodePropertyCancelEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodePropertyChanging, node) as NodePropertyCancelEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodePropertyChanging) as NodePropertyCancelEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			// True means the change may go ahead; any listener that left Cancel set vetoes it.
			return !eventArgs.Cancel;			
		}
		public virtual void FireNodePropertyChanged (INNode node, string propertyName)
		{
			if (this.Status != ServiceStatus.Started)
                return;
            
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(node))
                return;

			NNodePropertyEventArgs eventArgs = new NNodePropertyEventArgs (node, propertyName);
			
			NodePropertyEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodePropertyChanged, node) as NodePropertyEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodePropertyChanged) as NodePropertyEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);
		}
		public virtual void FireNodeInserted (INNode parent, INNode child)
		{
			if (this.Status != ServiceStatus.Started)
                return;
            
            // Child events are filtered and looked up by the parent, so per-node listeners must be
            // registered on the parent to hear about its children.
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(parent))
                return;

			NChildNodeEventArgs eventArgs = new NChildNodeEventArgs (parent, child);
			
			ChildNodeEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodeInserted, parent) as ChildNodeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodeInserted) as ChildNodeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);
		}
		public virtual void FireNodeRemoved (INNode parent, INNode child)
		{	
			if (this.Status != ServiceStatus.Started)
                return;
            
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(parent))
                return;

			NChildNodeEventArgs eventArgs = new NChildNodeEventArgs (parent, child);
			
			ChildNodeEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodeRemoved, parent) as ChildNodeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodeRemoved) as ChildNodeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);
		}
		
		public virtual void FireNodeIndexChanged (INNode parent, INNode child)
		{	
			if (this.Status != ServiceStatus.Started)
                return;
            
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(parent))
                return;

			NChildNodeEventArgs eventArgs = new NChildNodeEventArgs (parent, child);
			
			ChildNodeEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodeIndexChanged, parent) as ChildNodeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodeIndexChanged) as ChildNodeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);
		}

		/// <summary>
		/// Same flow as FireNodePropertyChanging: true when no event is raised, otherwise the
		/// negation of the final Cancel.
		/// </summary>
		public virtual bool FireNodeAttributePropertyChanging (INNode node, string attributeName, string propertyName, object newValue)
		{	
			if (this.Status != ServiceStatus.Started)
                return true;
            
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(node))
                return true;

			NNodeAttributePropertyCancelEventArgs eventArgs = new NNodeAttributePropertyCancelEventArgs (node, attributeName, propertyName, newValue);
			
			NodeAttributePropertyCancelEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodeAttributePropertyChanging, node) as NodeAttributePropertyCancelEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodeAttributePropertyChanging) as NodeAttributePropertyCancelEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			return !eventArgs.Cancel;
		}
		public virtual void FireNodeAttributePropertyChanged (INNode node, string attributeName, string propertyName)
		{	
			if (this.Status != ServiceStatus.Started)
                return;
            
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(node))
                return;

			NNodeAttributePropertyEventArgs eventArgs = new NNodeAttributePropertyEventArgs (node, attributeName, propertyName);
			
			NodeAttributePropertyEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodeAttributePropertyChanged, node) as NodeAttributePropertyEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

			eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodeAttributePropertyChanged) as NodeAttributePropertyEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);
		}
		public virtual void FireNodeAttributeChanged (INNode node, string attributeName)
		{	
			if (this.Status != ServiceStatus.Started)
                return;
            
            if(this.m_NodeFilter != null && !this.m_NodeFilter.Filter(node))
                return;

			NNodeAttributeEventArgs eventArgs = new NNodeAttributeEventArgs (node, attributeName);
			
			NodeAttributeEventHandler eventHandler = this.GetNodeEventListener(NNodeEventSinkService.keyNodeAttributeChanged, node) as NodeAttributeEventHandler;

			if (eventHandler != null)
				eventHandler (eventArgs);

            eventHandler = this.m_BroadcastedEvents.GetDelegate(NNodeEventSinkService.keyNodeAttributeChanged) as NodeAttributeEventHandler;

			if (eventHandler != null) 
				eventHandler (eventArgs);		
		}

		#endregion

		#region Node Event Listeners

		/// <summary>
		/// Associates a node event listener
		/// </summary>
		/// <param name="eventName">The name of the event to listen for</param>
		/// <param name="node">The node for which to SinkListener the node event</param>
		/// <param name="eventHandler">The event handler to be called when the node event occurs</param>
		public virtual void AddNodeEventListener (string eventName, INNode node, Delegate eventHandler)
		{
			// Only the eight event names mapped in Initialize are accepted; any other name throws.
			if(!this.m_NodeEventToKeyMap.Contains(eventName))
				throw new ArgumentException ("The specified event name is not an event for which you can add a listener", "eventName");

			int keyEvent = (int) this.m_NodeEventToKeyMap[eventName];

			this.AddNodeEventListener (keyEvent, node, eventHandler);
		}
		/// <summary>
		/// Associates a node event listener
		/// </summary>
		/// <param name="eventKey">The key of the event to listen for</param>
		/// <param name="node">The node for which to SinkListener the node event</param>
		/// <param name="eventHandler">The event handler to be called when the node event occurs</param>
		public virtual void AddNodeEventListener (int eventKey, INNode node, Delegate eventHandler)
		{	
			if(node == null)
				throw new ArgumentNullException ("node");

			// Each node gets its own delegate storage, created lazily on its first listener.
			NDelegateStorage eventMap = this.m_NodeToListenersMap[node] as NDelegateStorage;

			if(eventMap == null)
			{
				eventMap = new NDelegateStorage();
				this.m_NodeToListenersMap[node] = eventMap;
			}

			eventMap.AddDelegate(eventKey, eventHandler);
		}
		/// <summary>
		/// Removes a node event listener
		/// </summary>
		/// <param name="eventName">The name of the event to remove listener for</param>
		/// <param name="node">The node for which to remove the node event listener</param>
		/// <param name="eventHandler">The event handler to be removed</param>
		public virtual void RemoveNodeEventListener (string eventName, INNode node, Delegate eventHandler)
		{
			if(!this.m_NodeEventToKeyMap.Contains(eventName))
				throw new ArgumentException ("The specified event name is not an event for which you can remove a listener", "eventName");

			int keyEvent = (int) this.m_NodeEventToKeyMap[eventName];

			this.RemoveNodeEventListener (keyEvent, node, eventHandler);
		}
		/// <summary>
		/// Removes a node event listener
		/// </summary>
		/// <param name="eventKey">The key of the event to remove listener for</param>
		/// <param name="node">The node for which to remove the node event listener</param>
		/// <param name="eventHandler">The event handler to be removed</param>
		public virtual void RemoveNodeEventListener (int eventKey, INNode node, Delegate eventHandler)
		{	
			if(node == null)
				throw new ArgumentNullException ("node");

			NDelegateStorage eventMap = this.m_NodeToListenersMap[node] as NDelegateStorage;

			// A node with no listeners makes removal a no-op.
			if(eventMap == null)
				return;
			
			eventMap.RemoveDelegate(eventKey, eventHandler);
			
			// An emptied storage is dropped so the map does not keep the node as a key.
			if(eventMap.IsEmpty())
				this.m_NodeToListenersMap.Remove (node);			
		}
		/// <summary>
		/// Removes all node event listeners for a given node
		/// </summary>
		/// <param name="node">The node for which node event listeners are removed</param>
		public virtual void RemoveAllNodeEventListeners (INNode node)
		{	
			if(node == null)
				throw new ArgumentNullException ("node");

			if(this.m_NodeToListenersMap.Contains(node))
				this.m_NodeToListenersMap.Remove (node);
		}
		/// <summary>
		/// Gets the node event listener associated with the specified event key and node
		/// </summary>
		/// <param name="eventKey">The key of the event</param>
		/// <param name="node">The node for which to get the node event listener</param>
		/// <returns>The listener delegate or null if there is none</returns>
		protected virtual Delegate GetNodeEventListener (int eventKey, INNode node)
		{
			// Firing for a null node throws here even if no listeners exist.
			if(node == null)
				throw new ArgumentNullException ("node");

			NDelegateStorage eventMap = this.m_NodeToListenersMap[node] as NDelegateStorage;

			if(eventMap == null)
				return null;

			return eventMap.GetDelegate(eventKey);
		}

		#endregion

		#region Public Properties

		protected NDelegateStorage BroadcastedEvents
		{
			get
			{	
				return this.m_BroadcastedEvents;
			}
		}

		protected Hashtable NodeToListenersMap
		{
			get
			{	
				return this.m_NodeToListenersMap;
			}
		}
		protected Hashtable NodeEventToKeyMap
		{
			get
			{	
				return this.m_NodeEventToKeyMap;
			}
		}

		#endregion

		#region Node Event Broadcast Keys

		// Broad cast keys
		public static int keyNodePropertyChanging		     = NNameRegistry.RegisterName ("NodePropertyChanging");
		/// <summary>
		/// The keys are static and registered once per type, so every service instance shares the
		/// same integer for each event name.
		/// </summary>
		public static int keyNodePropertyChanged			 = NNameRegistry.RegisterName ("NodePropertyChanged");
		public static int keyNodeInserted					 = NNameRegistry.RegisterName ("NodeInserted");
		public static int keyNodeRemoved					 = NNameRegistry.RegisterName ("NodeRemoved");
		public static int keyNodeIndexChanged				 = NNameRegistry.RegisterName ("NodeIndexChanged");
		public static int keyNodeAttributePropertyChanging   = NNameRegistry.RegisterName ("NodeAttributePropertyChanging");
		public static int keyNodeAttributePropertyChanged	 = NNameRegistry.RegisterName ("NodeAttributePropertyChanged");
		public static int keyNodeAttributeChanged			 = NNameRegistry.RegisterName ("NodeAttributeChanged");

		#endregion

		#region Private Helpers

		// Initializes the instance with default values
		private void Initialize()
		{
			this.m_NodeFilter = null;
			this.m_BroadcastedEvents = new NDelegateStorage ();
			this.m_NodeToListenersMap = new Hashtable ();
			// Initialize runs from both constructors; each instance gets its own listener tables
			// and filter.
			this.m_NodeEventToKeyMap = new Hashtable ();

			// Hashtable pairs
			this.m_NodeEventToKeyMap["NodePropertyChanging"] = NNodeEventSinkService.keyNodePropertyChanging ;
			this.m_NodeEventToKeyMap["NodePropertyChanged"]  = NNodeEventSinkService.keyNodePropertyChanged ;
			this.m_NodeEventToKeyMap["NodeInserted"] = NNodeEventSinkService.keyNodeInserted ;
			this.m_NodeEventToKeyMap["NodeRemoved"] = NNodeEventSinkService.keyNodeRemoved;
			this.m_NodeEventToKeyMap["NodeIndexChanged"] = NNodeEventSinkService.keyNodeIndexChanged;

			this.m_NodeEventToKeyMap["NodeAttributePropertyChanging"] = NNodeEventSinkService.keyNodeAttributePropertyChanging ;
			this.m_NodeEventToKeyMap["NodeAttributePropertyChanged"]  = NNodeEventSinkService.keyNodeAttributePropertyChanged ;
			this.m_NodeEventToKeyMap["NodeAttributeChanged"]  = NNodeEventSinkService.keyNodeAttributeChanged ;
		}

		#endregion

		#region Fields

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected NDelegateStorage m_BroadcastedEvents;
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Hashtable m_NodeToListenersMap;
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected Hashtable m_NodeEventToKeyMap;
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected INFilter m_NodeFilter;

		#endregion
	}
}
