using System;
using System.Collections;

namespace Jalvezo.Ch.AppBase {
	/// <summary>
	/// Diese Klasse implementiert einen Folgenknoten
	///
	/// Die Queue soll Objekten wie eine Liste sortierte Objekte geführt werden, sowie die Mpglichkeit ein einzelnes 
	/// Objekt aus der Liste löschen zu können. Dem Einfügen eines Objektes am Rand der Liste 
	/// muss eine maximale Performance zukommen (Am Anfang oder Ende der Liste).
	/// Da die Datenstruktur auch für operationen am Rand der Liste ausgelegt sind, 
	/// ist der Face eine besondere Bedeutung zukommen, da nicht alle Methoden ausgeführt
	/// werden dürfen.
	/// </summary>
	public class Queue {

		#region Attributendeklaration
		/// <summary>
		/// A null obj marks the head; every other node must hold a non-null object, or IsHead and
		/// IsNode would misreport it.
		/// </summary>
		object	obj;
		Queue	next;
		Queue	previous;
		#endregion

		#region Constructor-Region
		/// <summary>
		/// Diese Klasse ist der Constructor für eine Insatnz für Queue für den Face. (also nur den ersten Knoten)
		/// </summary>
		Queue() {}
		#endregion

		#region Public-Methoden

		/// <summary>
		/// Creates a new head
		/// </summary>
		/// <returns>The created head</returns>
		public static Queue CreateHead() {
			return new Queue();
		}

		/// <summary>
		/// Creates a new head from a collection
		/// </summary>
		/// <param name="collection">The collection be be imported</param>
		/// <returns>The new header</returns>
		public static Queue CreateHead(IList collection) {
			Queue retQueue = new Queue();
			foreach (object obj in collection) {
				retQueue.Add(obj);
			}
			return retQueue;
		}

		/// <summary>
		/// Creates a new head from an array
		/// </summary>
		/// <param name="array">The array to be imported</param>
		/// <returns>The new header</returns>
		public static Queue CreateHead(object[] array) {
			Queue retQueue = new Queue();
			foreach (object obj in array) {
				retQueue.Add(obj);
			}
			return retQueue;
		}

		/// <summary>
		/// This methode returns the Object of this instance.
		/// </summary>
		public object Obj {
			get		               {
				return this.obj;
			}
			set {
				this.obj = value;
			}
		}

		/// <summary>
		/// This method return true for the head
		/// </summary>
		public bool IsHead {
			get { return obj == null; }
		}

		/// <summary>
		/// This method return tru for a normal node
		/// </summary>
		public bool IsNode {
			get { return obj != null; }
		}
		
		/// <summary>
		/// This method return true for an empty queue
		/// </summary>
		/// <remarks>Only the head has this property</remarks>
		public bool IsEmpty {
			// Only the head's previous is null when empty; an unlinked node after Remove also
			// reads as empty.
			get { return previous == null; }
		}
		
		/// <summary>
		/// This method returns the following Node
		/// This method returns NULL for the last Node
		/// </summary>
		/// <remarks>In a empty queue returns all nodes NULL</remarks>
		public Queue Next {
			get {
				// Walking stops at the head, so the last node returns null instead of wrapping
				// round the circle.
				if (IsHead && IsEmpty || next == null || next.IsHead) {
					return null;
				}
				return next;
			}
		}

		/// <summary>
		/// This method returns the previous Node
		/// This method returns NULL for the first Node
		/// </summary>
		/// <remarks>In a empty queue returns all nodes NULL</remarks>
		public Queue Previous {
			get {
				if (IsHead && IsEmpty || previous == null || previous.IsHead) {
					return null;
				}
				return previous;
			}
		}

		/// <summary>
		/// This method returns the first node
		/// </summary>
		/// <remarks>only possible on head</remarks>
		public Queue First {
			get {
				if (!IsHead) {
					throw new NotSupportedException("First is only supported for a header");
				}
				if (IsEmpty) {
					return null;
				}
				return next;
			}
		}

		/// <summary>
		/// This method returns the last node
		/// </summary>
		/// <remarks>only possible on head</remarks>
		public Queue Last {
			get {
				if (!IsHead) {
					throw new NotSupportedException("Last is only supported for a header");
				}
				if (IsEmpty) {
					return null;
				}
				return previous;
			}
		}

		/// <summary>
		/// counts number of nodes in queue
		/// </summary>
		/// <remarks>only possible on head</remarks>
		public int Count {
			get {
				if (!IsHead) {
					throw new NotSupportedException("Count is only supported for a header");
				}
				int retValue = 0;
				// The null check ends the loop for an emptied head, whose next is null; otherwise
				// the walk stops on returning to the head.
				for(Queue q = this.next; q != null && !q.IsHead; q = q.next) {
					retValue++;
				}
				return retValue;
			}
		}

		/// <summary>
		/// Erstellt einen folge Knoten der Structur Queue
		/// </summary>
		/// <param name="obj">Einzufügendes Objekt</param>
		/// <returns>Queue mit Folgeknoten, Objekt eingefügt</returns>
		public Queue Add(object obj) {
			// Rejects null since a null object would turn the new node into a second head.
			if (obj == null) {
				throw new NullReferenceException("obj == null");
			}

			if (!IsHead) {
				throw new NotSupportedException("Add() is only supported for a header");
			}

			return this.AddIntern(obj);
		}

		/// <summary>
		/// Adds a node to the beginning of the queue
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>new added node</returns>
		public Queue AddBegin(object obj) {
			// An empty head takes the normal append path, which also sets the head's previous;
			// with one item, first and last are the same node.
			if (IsEmpty) {
				return Add(obj);
			}

			if (!IsHead) {
				throw new NotSupportedException("AddBegin() is only supported for a header");
			}

			if (obj == null) {
				throw new NullReferenceException("obj == null");
			}

			Queue queue = new Queue();
			queue.Obj = obj;
			Queue oldFirst = next;
			// Assigns the head's next first and then links the old first node back to the new one,
			// so both directions agree.
			oldFirst.previous = next = queue;
			queue.previous = this;
			queue.next = oldFirst;

			return queue;
		}


		/// <summary>
		/// Entfernt den Inhalt der Instanz aus der Verkettung
		/// </summary>
		/// <remarks>Diese Methode löscht sich nur selbst, auf andere Nodes (ausser Head) hat sie keinen
		/// Zugriff</remarks>
		public void Remove() {
			if (IsHead) {
				throw new NotSupportedException("Remove is not supported for a header");
			}
			// When the node is the only one, the head's links are cleared to null, since IsEmpty
			// tests previous for null.
			if (previous.IsHead && next.IsHead) {
				// Wir sind die Queue die letzte Queue
				previous.next
					= previous.previous = null;
			} else {
				// Mitten in der Queue
				previous.next = next;
				next.previous = previous;
			}
			// Clearing the node's own links means Remove on the same node a second time fails on
			// the null previous.
			next 
			= previous = null;
		}
		#endregion
		
		#region private/protected-Methoden

		/// <summary>
		/// This method Add a new node to a queue
		/// </summary>
		/// <param name="obj">The object be bo added</param>
		/// <returns>The new node</returns>
		Queue AddIntern( object obj) {
			Queue tmpLast = new Queue();
			tmpLast.obj = obj;

			// An empty head gets both links to the new node, and the node links back to the head
			// on both sides, closing the circle of two.
			if ( previous == null) {
				// Fall die Queue leer ist.
				previous = next = tmpLast;
				tmpLast.previous 
				= tmpLast.next = this;
		} else { // Fall die Queue nicht leer ist.
				Queue tmpOldLast = previous;
				// The old last node and the head both point at the new node, keeping the head's
				// previous as the last node.
				tmpOldLast.next 
					 = this.previous 
					 = tmpLast;

				tmpLast.previous = tmpOldLast;
				tmpLast.next     = this;
			}
			return tmpLast;
		}
		#endregion

    }//class Queue
}//namespace
