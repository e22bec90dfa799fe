using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms; 

namespace sessioninterfaces
{ 
[DesignTimeVisible(true)]
	public class BlinkingLabel : LinkLabel 
	{ 
	    private Timer blinkTimer = new Timer();    
		private Color blinkColor = SystemColors.Control; 
		private Color blinkAltColor = Color.LightPink; 

		public BlinkingLabel() 
		{ 
			this.BackColor = blinkColor; 
			blinkTimer.Interval = 300; 
			blinkTimer.Tick += blinkTimer_Tick; 
		} 
 
		public int Interval 
		{ 
			get { return blinkTimer.Interval; } 
			set { blinkTimer.Interval = value; } 
		} 
 
		public Color BlinkColor 
		{ 
			get { return blinkColor; } 
			set { blinkColor = value; } 
		} 

		public Color BlinkColorAlt 
		{ 
			get { return blinkAltColor; }
			set { blinkAltColor = value; } 
		} 

		public void Start() 
		{ 
			blinkTimer.Start(); 
		} 

		public void Stop() 
		{ 
			blinkTimer.Stop(); 
		} 

		private void blinkTimer_Tick(object sender, System.EventArgs e) 
		{ 
			this.BackColor = (this.BackColor == blinkColor) ? blinkAltColor : blinkColor; 
		}
		
	} // class BlinkingLabel 
}
