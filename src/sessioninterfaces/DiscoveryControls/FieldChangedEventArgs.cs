/*
 * Event data holding an integer field index and a text string, each a plain read/write property
 * with no checks.
 */
namespace sessioninterfaces.DiscoveryControls {
	using System;
	
	
	public class FieldChangedEventArgs : EventArgs {
		
		private int fieldIndex;
		
		private string text;
		
		public int FieldIndex {
			get {
				return this.fieldIndex;
			}
			set {
				this.fieldIndex = value;
			}
		}
		
		public string Text {
			get {
				return this.text;
			}
			set {
				this.text = value;
			}
		}
	}
}
