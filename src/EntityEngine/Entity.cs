/*
 * The game object: it holds position, velocity, animation and state, plus lists of behaviours and
 * renderers that run in insertion order. updateAll runs every behaviour of every entity, and
 * drawAll then hands each entity to its renderers. Behaviours never remove anything themselves;
 * they add entities or behaviours to lists that are emptied only after each loop.
 */
using System;
using System.Collections.Generic;

namespace EntityEngine
{
	public class Entity
	{
		public bool faceLeft = false;
		public int tilex;
		public int tiley;
		public int frame;
		public int frameMax;
		public bool flash = false;
		public bool yflip = false;
		public bool collected = false;
		public bool freeze = false;
		public int invunerable = 0;
		public int ioffset;
		public float foffset;
		public string s = null;
		public float rot;
		public float xv;
		public float yv;
		public float x;
		public float y;
		public float health;
		public float dammage;
		public int collectValue = 0;
		public List<Behaviour> mind;
		public List<Renderer> eyes;
		public int w;
		public int h;
		private static Random r = new Random();
		public Entity (int w, int h)
		{
			this.w = w;
			this.h = h;
			mind = new List<Behaviour> ();
			eyes = new List<Renderer> ();
			// A random phase keeps sine-driven movement from moving all entities in step.
			foffset = (float)(r.NextDouble () * Math.PI * 2);
			// A random start frame from 0 to 3 staggers the animations.
			frame = r.Next (4);
		}
		public void addBehaviour (Behaviour b)
		{
			mind.Add (b);
		}
		/// <summary>
		/// Box overlap with x and y as centres; boxes that only touch edges still count. A 16-wide
		/// box at x 10 spans 2 to 18.
		/// </summary>
		public bool instersects (Entity e)
		{
			// Half the size uses integer division, so odd sizes round down.
			float e_minx = e.x - e.w / 2;
			float e_miny = e.y - e.h / 2;

			float minx = x - w / 2;
			float miny = y - h / 2;

			if (e_minx > minx + w || (e_minx + e.w) < minx)
				return false;
			if (e_miny > miny + h || (e_miny + e.h) < miny)
				return false;
			return true;
		}
		public void addRenderer (Renderer r)
		{
			eyes.Add (r);
		}
		public static void updateAll (List<Entity> el, World w)
		{
			List<Entity> remove = new List<Entity> ();
			foreach (Entity e in el) {
				e.behave (w, remove);
			}
			// Removing after the loop avoids changing the list during foreach, which would throw.
			// An entity queued twice is removed once, because the second Remove finds nothing.
			foreach (Entity e in remove) {
				el.Remove (e);
			}
		}
		public void behave (World w, List<Entity> removeEntity)
		{
			List<Behaviour> remove = new List<Behaviour> ();

			// The invulnerability timer counts down once per update, before the behaviours run.
			if(invunerable>0)invunerable--;

			foreach (Behaviour b in mind) {
				b.Perform (this, w, remove, removeEntity);
			}
			foreach (Behaviour b in remove) {
				mind.Remove (b);
			}
		}

		public static void drawAll(List<Entity> el, World w)
		{
			foreach (Entity e in el) {
				e.draw (w);
			}
		}

		public void draw(World w)
		{
			foreach (Renderer r in eyes) {
				r.draw (this, w);
			}
		}
	}
}
