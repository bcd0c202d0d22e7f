/*
 * Checks NNodeEventSinkService, which delivers fired node events to listeners registered for one
 * node under an event name and to broadcast handlers for every node. For a node with its own
 * listener, that listener runs before the broadcast handlers. Pause stops delivery, and Resume
 * restores it without replaying what was missed. The changing events report false once any
 * listener sets Cancel, and NodeFilter decides which nodes' events reach any listener.
 */
using System;
using Nevron.Dom;
using Nevron.Utility;
using Xunit;

namespace Nevron.Dom.Tests
{
	public class NodeEventSinkTests
	{
		/// <summary>
		/// A minimal INNode with no parent, used only as a distinct key.
		/// </summary>
		class Node : INNode
		{
			public INNode ParentNode { get { return null; } }
		}

		/// <summary>
		/// Accepts a single object, compared by reference.
		/// </summary>
		class OnlyFilter : INFilter
		{
			public object Accepted;
			public bool Filter(object obj) { return obj == Accepted; }
		}

		[Fact]
		public void PerNodeAndBroadcastListenersReceiveFiredEvents()
		{
			NNodeEventSinkService sink = new NNodeEventSinkService();
			Node node = new Node(), other = new Node(), child = new Node();
			string log = "";

			// The listeners for node hear only node's events; other reaches only the broadcast
			// handlers.
			sink.AddNodeEventListener("NodePropertyChanged", node, new NodePropertyEventHandler(e => log += "n:" + e.PropertyName + " "));
			sink.AddNodeEventListener("NodeInserted", node, new ChildNodeEventHandler(e => log += (e.Child == child ? "n:child " : "?")));
			sink.NodePropertyChanged += e => log += "b:" + e.PropertyName + " ";
			sink.NodeAttributeChanged += e => log += "b:" + e.AttributeName + " ";

			sink.FireNodePropertyChanged(node, "Text");
			sink.FireNodePropertyChanged(other, "Size");
			sink.FireNodeInserted(node, child);
			sink.FireNodeAttributeChanged(other, "Fill");
			// The per-node entry comes before the broadcast one for the same event, and other
			// produces only broadcast entries.
			Assert.Equal("n:Text b:Text b:Size n:child b:Fill ", log);

			// An event name the sink does not know is refused.
			Assert.Throws<ArgumentException>(() => sink.AddNodeEventListener("Clicked", node, new NodePropertyEventHandler(e => { })));

			sink.RemoveAllNodeEventListeners(node);
			sink.Pause();
			log = "";
			sink.FireNodePropertyChanged(node, "Text");
			sink.Resume();
			sink.FireNodePropertyChanged(node, "Text");
			// Only the broadcast handler is left, and the event fired while paused never arrives.
			Assert.Equal("b:Text ", log);
		}

		[Fact]
		public void ChangingListenerCancelsAndNodeFilterApplies()
		{
			NNodeEventSinkService sink = new NNodeEventSinkService();
			Node node = new Node(), other = new Node();
			sink.AddNodeEventListener("NodePropertyChanging", node, new NodePropertyCancelEventHandler(e => e.Cancel = (string)e.NewValue == "bad"));
			sink.NodeAttributePropertyChanging += e => e.Cancel = e.AttributeName == "Locked";

			Assert.False(sink.FireNodePropertyChanging(node, "Text", "bad"));
			Assert.True(sink.FireNodePropertyChanging(node, "Text", "good"));
			// other has no per-node listener, so "bad" passes for it.
			Assert.True(sink.FireNodePropertyChanging(other, "Text", "bad"));
			// The broadcast handler cancels on the attribute name, for any node.
			Assert.False(sink.FireNodeAttributePropertyChanging(other, "Locked", "Color", 1));

			string log = "";
			sink.NodePropertyChanged += e => log += e.PropertyName;
			sink.NodeFilter = new OnlyFilter { Accepted = other };
			// The filter rejects node, so its cancelling listener never runs and the change is
			// allowed; likewise only other's changed event is logged.
			Assert.True(sink.FireNodePropertyChanging(node, "Text", "bad"));
			sink.FireNodePropertyChanged(node, "A");
			sink.FireNodePropertyChanged(other, "B");
			Assert.Equal("B", log);
		}
	}
}
