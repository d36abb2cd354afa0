using System;

namespace ObjectPool {
	/// <summary>
	/// Object destruction requested event arguments, when an object wants to destroy another object.
	/// </summary>
	public class ObjectDestructionRequestedEventArgs : EventArgs {
        /// <summary>
        /// A request for the listener to remove the object; this class only carries the target.
        /// </summary>
        public ILevelObject ObjectToDestroy { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectPool.ObjectDestructionRequestedEventArgs"/> class.
		/// </summary>
		/// <param name='objectToDestroy'>
		/// Object to destroy.
		/// </param>
        public ObjectDestructionRequestedEventArgs(ILevelObject objectToDestroy) {
			ObjectToDestroy = objectToDestroy;
		}
	}
}
