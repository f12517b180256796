/*
 * Scrolls map obstacles and pickups left, queues them for removal off screen, and on ground
 * contact either sets w.crash or collects them for score.
 */
using System.Collections.Generic;

namespace EntityEngine
{
	public class OBSBehaviour : Behaviour
	{
		public bool killer;
		public bool collectable;
		public OBSRenderer obsr;
		public int colnum;
		/// <summary>
		/// Makes a pickup; the value 2 marks one that also slows the game.
		/// </summary>
		public OBSBehaviour (int collectable)
		{
			colnum = collectable;
			this.collectable = true;
		}
		public OBSBehaviour ()
		{
			killer = false;
		}

		/// <summary>
		/// Only this constructor sets a renderer, whose map is needed for the crash test.
		/// </summary>
		public OBSBehaviour (bool killer, OBSRenderer obsr)
		{
			this.killer = killer;
			this.obsr = obsr;
		}
		public void Perform (Entity e, World w, List<Behaviour> lbr, List<Entity> ler)
		{
			e.x-=w.movementRate;
			// Removal waits until x is a full screen width past the left edge.
			if (e.x < -w.console.width) {
				ler.Add (e);
			}
			if (killer && w.onGround && obsr.layer != 14) {
				// Finds the tile under the player relative to the obstacle, in layer+17. With px
				// 40 and e.x 16, the column is (40+8-16)/8 = 4.
				int id = obsr.map.getTileId ((int)(w.px+8 - e.x)/8, w.py/8, obsr.layer + 17);
				if (id != 0)
					w.crash = true;
			}
			if (collectable && w.onGround) {
				// A 16 by 16 probe at the player's position is tested against the pickup.
				Entity p = new Entity (16, 16);
				p.x = w.px;
				p.y = w.py;

				if (p.instersects (e)) {
					ler.Add (e);
					w.console.psel ();
					// Score grows with speed: at movementRate 2 a pickup gives 200.
					w.score += 100 * w.movementRate;
					if(colnum == 2)
					{
						w.console.pdwn();
						w.movementRate-- ;
						// Lowers the scroll speed by one and sets the slowDown counter to 100.
						w.slowDown = 100;
					}
				}
			}
		}
	}
}
