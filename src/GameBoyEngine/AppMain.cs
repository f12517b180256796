/*
 * Runs a side-scrolling runner game as a single-threaded loop that reads gamepad input, advances
 * shared counters, dispatches on an integer state (boot, splash, menu, game, game over), and
 * renders one frame at a time. Obstacles, collectables and decorative entities live in static
 * lists that the game state spawns into, then updates and draws each frame through
 * Entity.updateAll and Entity.drawAll. A nine-entry high-score table is loaded from a text file at
 * start-up, updated when the player crashes, and written back after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sce.PlayStation.HighLevel.GameEngine2D;
using System.IO;
using TiledMax;
using EntityEngine;

namespace GameBoyEngine
{
	public class AppMain
	{
		/// <summary>
		/// Values of the local state variable in Main; the switch in the loop has one case per
		/// value.
		/// </summary>
		private const int STATE_MENU = 0;
		private const int STATE_GAME = 1;
		private const int STATE_GAME_OVER = 2;
		private const int STATE_BOOT = 3;
		private const int STATE_SPLASH = 4;
		private const int STATE_SCORES = 5;
		
		/// <summary>
		/// Layer or plate indices passed as the third argument of rawdraw on the plates map.
		/// </summary>
		private const int PLATES_SAND = 0;
		private const int PLATES_SEA = 1;
		private const int PLATES_LOGO = 3;
		private const int PLATES_LOGO_BACK = 2;
		private const int PLATES_BOOT = 4;
		private const int PLATES_MENU = 5;
		private const int PLATES_MENU_PLAY = 6;
		private const int PLATES_MENU_SCORES = 7;
		private const int PLATES_SPLASH_SAND = 8;
		private const int PLATES_SPEED_UP = 11;
		private const int PLATES_SLOW_DOWN = 12;
		private const int PLATES_HOW_TO = 13;
		private const int PLATES_STARTING = 14;
		private const int PLATES_OBS_SANDCASTLE_1 = 15;
		private const int PLATES_GAME_OVER_BG = 9;
		private const int PLATES_GAME_OVER_TEXT = 10;
		
		public static List<Entity> toBeAddedToInert = new List<Entity>();
		/// <summary>
		/// Entities in these lists are updated and drawn every frame of the states that use them;
		/// obs and collectables are cleared on a crash, inert is not.
		/// </summary>
		public static List<Entity> inert = new List<Entity>();
		
		public static List<Entity> collectables = new List<Entity>();
		public static List<Entity> toBeAddedTocollectables = new List<Entity>();
		public static List<Entity> obs = new List<Entity>();
		public static List<Entity> toBeAddedToObs = new List<Entity>();
		
		
		/// <summary>
		/// Places an obstacle plate at the right edge (x = console width) so it scrolls in; only
		/// the starting plate begins at x = 0 so it is already on screen.
		/// </summary>
		public static void addOBS(TiledMax.Map m, ConsoleCore c, int i){
			Entity e = new Entity(0,0);
			e.x = c.width;
			
			if(i == PLATES_STARTING)
				e.x = 0;
			e.y = 0;
			OBSRenderer r = new OBSRenderer(m,i);
			e.addBehaviour(new OBSBehaviour(true,r));
			e.addRenderer(r);
			obs.Add(e);
		}
		
		/// <summary>
		/// Spawns a coin at the right edge at a random height; r.Next(80) + 16 gives y from 16 to
		/// 95.
		/// </summary>
		public static void addCoin(World w){
			Entity e = new Entity(16,16);
			e.x = w.console.width;
			e.y = w.r.Next(80) + 16;
			e.tilex = 3;
			e.tiley = 2;
			
			e.addRenderer(new CoinRenderer());
			e.addBehaviour(new OBSBehaviour(1));
			collectables.Add(e);
		}
		public static void addCoin(World w,int y){
			Entity e = new Entity(16,16);
			e.x = w.console.width;
			e.y = y;
			e.tilex = 3;
			e.tiley = 2;
			
			e.addRenderer(new CoinRenderer());
			e.addBehaviour(new OBSBehaviour(1));
			collectables.Add(e);
		}
		public static void addLolly(World w,int y){
			Entity e = new Entity(16,16);
			e.x = w.console.width;
			e.y = y;
			e.tilex = 10;
			e.tiley = 0;
			
			e.addRenderer(new LollyRenderer());
			e.addBehaviour(new OBSBehaviour(2));
			collectables.Add(e);
		}
		
		/// <summary>
		/// The save file holds eleven lines: a marker line, the nine scores in table order, and the
		/// same marker again.
		/// </summary>
		static string savedLocation = "/Documents/score.txt";
		/// <summary>
		/// Kept in ascending order, with the lowest score at index 0 and the best at index 8;
		/// saveScore relies on this order.
		/// </summary>
		public static long[] scores = new long[] {10,80,100,400,600,1200,1800,2600,4500};
		
		public static void Main (string[] args)
		{
			int state = STATE_BOOT;
			Random r = new Random();
			
			ConsoleCore console = new ConsoleCore();
			loadSavedData();
			
			console.loadSprites("/Application/Resources/sprite_test.png", 32, 32);
			
			Map map_l = Map.Open ("/Application/Resources/plates.tmx");
			Map map_l_c = Map.Open ("/Application/Resources/coins.tmx");
			
			World w = new World();
			w.console = console;
			
			// Creates four drifting decorative entities inside the middle two thirds of the width
			// and the lower half of the height.
			for(int k=0;k<4;k++){
				Entity n = new Entity(8,8);
				n.x = r.Next(console.width/3*2) + console.width/6;
				n.y = r.Next(console.height/2) + console.height/2;
				n.tilex = 12;
				n.tiley = 12;
				n.frameMax = 1;
				n.addBehaviour(new DriftBehaviour(true));
				n.addBehaviour(new BobBehaviour());
				n.addRenderer(new SmallSpriteRenderer());
				n.addRenderer(new ShaddowRenderer());
				inert.Add(n);
			}
			
			// Player state for the game state: jumpHeight is the height above the ground line,
			// playingHeight is the vertical lane, j is the distance counter that drives spawning
			// and scrolling.
			float jumpHeight = 0f;
			int playingHeight = 1;
			bool onGround = true;
			float velocity = 0f;
			int obsCount = 0;
			int count = 0;
			float wave = 1f;
			int menuChoice = 0;
			
			console.setWindowOff();
			
			console.playMusic();
			
			console.loadSounds();
			
			int j = 0;
			bool fadeHandled = false;
			bool gliding = false;
			int speedUpTimer = 0;
			int pauseTimer = 0;
			int coinColumn = 0;
			int coinLayer = 0;
			bool inCoinRun = false;
			
			while (true)
			{
				bool start = Input2.GamePad0.Start.Press;
				bool up = Input2.GamePad0.Up.Down;
				bool down = Input2.GamePad0.Down.Down;
				bool cross = Input2.GamePad0.Cross.Down;
				bool square = Input2.GamePad0.Square.Down || Input2.GamePad0.R.Down;
				bool select = Input2.GamePad0.Select.Down;
				
				console.frameStart();
				count++;
				wave += 0.05f;
				w.floater += 0.1f;
				w.wave = wave;
				bool blink = count%2 == 0;
				
				switch (state)
				{
				case STATE_BOOT: // Boot
					// The boot logo slides down one pixel per frame from y = -64 to -8 over 56
					// frames, holds for 16 frames after the sound at count 56, then fades to the
					// splash at count 72.
					map_l.rawdraw(0, -64+Math.Min(count,56), PLATES_BOOT, console,0,0,40,40);
					
					if(count == 56){
						console.psel();
					}else if(count >= 56+16){
						console.fadeToBlack();
						state = STATE_SPLASH;
						fadeHandled = true;
					}
					break;
				case STATE_SPLASH: // Splash
					map_l.rawdraw(0, 0, PLATES_SAND, console,0,0,40,40);
					map_l.rawdraw(0, 0, PLATES_SPLASH_SAND, console,0,0,40,40);
					
					map_l.rawdraw(0, 32+(int)(Math.Sin(wave) * 24), PLATES_SEA, console,0,0,40,40);
					
					Entity.updateAll(inert,w);
					Entity.drawAll(inert,w);
					
					map_l.rawdraw(0, -4, PLATES_LOGO_BACK, console,0,0,40,40);
					map_l.rawdraw(0, -4, PLATES_LOGO, console,0,0,40,40);
					
					if(start){
						state = STATE_MENU;
					}
						
					// fadeHandled marks that the previous state issued fadeToBlack, so the new
					// state fades back in on its first frame and clears the flag.
					if(fadeHandled){
						console.fadeFromBlack();
						fadeHandled = false;
					}
					break;
				case STATE_MENU: // Menu
					// Up and down only change the choice, and only play the sound, when they move
					// it between 0 and 1.
					if(up && menuChoice ==1){
						console.pping();
						menuChoice = 0;
					}
					if(down&& menuChoice==0){
						console.pping();
						menuChoice = 1;
					}
					
					map_l.rawdraw(0, 0, PLATES_SAND, console,0,0,40,40);
					map_l.rawdraw(0, 0, PLATES_SPLASH_SAND, console,0,0,40,40);
					
					map_l.rawdraw(0, 32+(int)(Math.Sin(wave) * 24), PLATES_SEA, console,0,0,40,40);
					
					Entity.updateAll(inert,w);
					Entity.drawAll(inert,w);
					
					if(!select){
						map_l.rawdraw(0, -4, PLATES_LOGO_BACK, console,0,0,40,40);
						map_l.rawdraw(0, -4, PLATES_MENU, console,0,0,40,40);
						if(menuChoice == 0)
							map_l.rawdraw(0, -4, PLATES_MENU_PLAY, console,0,0,40,40);
						else
							map_l.rawdraw(0, -4, PLATES_MENU_SCORES, console,0,0,40,40);
					}
					
					// While select is held, the how-to overlay replaces the menu and start is
					// ignored.
					if(select){
						map_l.rawdraw(0, -4, PLATES_GAME_OVER_BG, console,0,0,40,40);
						map_l.rawdraw(0, -4, PLATES_HOW_TO, console,0,0,40,40);
					}else if(start){
						console.psel();
						if(menuChoice == 0){
							state = STATE_GAME;
							console.fadeToBlack();
							fadeHandled = true;
							w.score = 0;
							pauseTimer = 0;
							inCoinRun = false;
							coinColumn = 0;
							coinLayer = 0;
							
							playingHeight = console.height/3;
							obsCount = 0;
							
							addOBS(map_l,console,PLATES_STARTING);
						}else{
							state = STATE_GAME_OVER;
						}
					}
					break;
				case STATE_GAME_OVER: // Game Over
					map_l.rawdraw(0, 0, PLATES_SAND, console,0,0,40,40);
					map_l.rawdraw(0, 32+(int)(Math.Sin(wave) * 24), PLATES_SEA, console,0,0,40,40);
					map_l.rawdraw(0, 0, PLATES_GAME_OVER_BG, console,0,0,40,40);
					map_l.rawdraw(0, 0, PLATES_GAME_OVER_TEXT, console,0,0,40,40);
					
					// Rank id is drawn at y = (15 - id) * 8, so higher scores appear higher on
					// screen; the rank just achieved is skipped on even frames to blink, and -1
					// matches no rank.
					for(int id=0;id<9;id++){
						if(w.lastSavedScore != id || !blink)
							drawNumber(scores[id],128,(15-id)*8, console);
					}
					
					if(fadeHandled){
						fadeHandled = false;
						console.fadeFromBlack();
					}
					
					if(start){
						console.psel();
						console.fadeToBlack();
						state = STATE_SPLASH;
						fadeHandled = true;
					}
					
					break;
				case STATE_GAME: // Game					
					// Score and distance grow by movementRate each frame, so speed-ups raise both
					// the scoring rate and the spawn frequency.
					w.score += w.movementRate;
					j += w.movementRate;
					
					// Spawning runs in priority order: a post-run pause, an active coin run, the
					// speed-up period, then obstacles spaced by j passing 168.
					if(pauseTimer-- > 0){
					}else if(inCoinRun){
						// Each time j hits a multiple of 8, one column of 12 rows is read from the
						// chosen coin layer; tile 2 adds a coin and tile 34 adds a lolly, but only
						// above speed 2, at y = row * 8 + 8.
						if(j%8 == 0){
							for(int row=0;row<12;row++){
								if(map_l_c.getTileId(coinColumn, row, coinLayer) == 2)
									addCoin(w, row*8+8);
								if(w.movementRate > 2 && map_l_c.getTileId(coinColumn, row, coinLayer) == 34)
									addLolly(w, row*8+8);
							}
							coinColumn++;
							// After 60 columns the run ends, spawning pauses for 100 frames, the
							// speed-up banner shows for 200 frames and movementRate rises by one.
							if(coinColumn == 60){
								inCoinRun = false;
								coinColumn = 0;
								pauseTimer = 100;
								speedUpTimer = 200;
								w.movementRate++;
								console.pspd();
							}
						}
					}else if(speedUpTimer-- > 0){
					}else if(j > 168){
						obsCount++;
						// Every 20th obstacle slot starts a coin run on a random layer from 0 to 7
						// instead of placing an obstacle; j is not reset in that case.
						if(obsCount == 20){
							obsCount = 0;
							coinLayer = r.Next(8);
							inCoinRun = true;
						}else{
							j = 0;
							// Picks one of the 17 obstacle plates, indices 15 to 31.
							addOBS(map_l,console,r.Next(17)+ PLATES_OBS_SANDCASTLE_1);
						}
					}
					
					if(!inCoinRun && w.movementRate > 2 && j%32 == 0){
						addCoin(w);
					}
					
					// The backdrop shifts left by 0 to 7 pixels, a pattern that repeats every 8
					// units of j.
					int scrollOffset = j%8;
					
					map_l.rawdraw(-scrollOffset, 0, PLATES_SAND, console,0,0,40,40);
					map_l.rawdraw(-scrollOffset, 32+(int)(Math.Sin(wave) * 24), PLATES_SEA, console,0,0,40,40);
					
					Entity.updateAll(obs,w);
					Entity.drawAll(obs,w);
					
					// A jump starts at velocity 4; in the air, holding cross cuts gravity to 0.15
					// and stops it below -1, giving a slow glide, while releasing it applies 0.3
					// per frame.
					if(cross && onGround){
						console.pjump();
						velocity = 4f;
						onGround = false;
					}else if(!onGround){
						jumpHeight += velocity;
						if(cross){
							if(velocity > -1f)
								velocity -= 0.15f;
						}else{
							velocity -= 0.3f;
						}
						
						if(jumpHeight <= 0f){
							onGround = true;
							velocity = 0f;
							jumpHeight = 0f;
							
							Entity e = new Entity(8,8);
							e.x = console.width/3 + 8;
							e.y = 8 + playingHeight + 16 + r.Next(-3,3);
							e.addRenderer(new SmallSpriteRenderer());
							e.addBehaviour(new OBSBehaviour());
							if(88 + Math.Sin(w.wave)*3*8 < playingHeight+16){
								e.tilex = 10;
								e.tiley = 3;
								e.addBehaviour(new TimeOutBehaviour(15));
							}else{
								e.tilex = 11;
								e.tiley = 3;
								e.addBehaviour(new WashAwayBehvaiour());
							}
							inert.Add(e);
						}
					}else{
						// Bounds are checked before the step, so with square or R held the lane
						// moves 3 per frame.
						if(up && playingHeight > 0)
							playingHeight -= square ? 3 : 1;
						if(down && playingHeight < 64)
							playingHeight += square ? 3 : 1;
						
						// While on the ground, a trail marker is dropped every time j is a
						// multiple of 5, choosing its tile by the same wave test.
						if(j%5 == 0){
							Entity e = new Entity(8,8);
							e.x = console.width/3 + 8;
							e.y = 8 + playingHeight + 16 + r.Next(-3,3);
							e.addRenderer(new SmallSpriteRenderer());
							e.addBehaviour(new OBSBehaviour());
							if(88 + Math.Sin(w.wave)*3*8 < playingHeight+16){
								e.tilex = 10;
								e.tiley = 3;
								e.addBehaviour(new TimeOutBehaviour(15));
							}else{
								e.tilex = 9;
								e.tiley = 3;
								e.addBehaviour(new WashAwayBehvaiour());
							}
							inert.Add(e);
						}
					}
					
					// Publishes the player position for the collectable and inert updates below;
					// the obstacles were updated earlier in this frame and see the previous
					// frame's values.
					w.px = console.width/3;
					w.py = playingHeight+16;
					w.onGround = onGround;
					
					// Drawn at lane level regardless of jumpHeight, switching to a different tile
					// once the player is more than 16 above the ground.
					if(jumpHeight > 16f)
						w.console.drawSpriteBig(console.width/3, 8+playingHeight+8, 2, 4, false, false);
					else
						w.console.drawSpriteBig(console.width/3, 8+playingHeight+8, 2, 3, false, false);
					
					Entity.updateAll(collectables,w);
					Entity.drawAll(collectables,w);
					
					console.drawSpriteBig(console.width/3, 8+playingHeight-(int)jumpHeight, 2, count%3);
					
					// Gliding means falling with cross held; the overlay shows column 9 on the
					// first glide frame and 8 after, and the sound plays once per glide.
					if(velocity < 0f && cross){
						w.console.drawSpriteBig(console.width/3, 8+playingHeight-(int)jumpHeight-8, 8+(gliding?0:1), 0, false, false);
						if(!gliding){
							gliding = true;
							console.pumb();
						}
					}else
						gliding = false;
					
					Entity.updateAll(inert,w);
					Entity.drawAll(inert,w);
					
					drawNumber(w.score, console.width, 0, console);
					
					if(w.slowDown-- > 0)
						map_l.rawdraw(0, 0, PLATES_SLOW_DOWN, console,0,0,40,40);
					if(speedUpTimer > 0)
						map_l.rawdraw(0, 0, PLATES_SPEED_UP, console,0,0,40,40);
					
					if(fadeHandled){
						fadeHandled = false;
						console.fadeFromBlack();
					}
					
					// A crash clears obstacles and collectables, resets speed to 2 and records the
					// table rank to blink; the score itself is reset only when a new game starts.
					if(w.crash){
						console.pfail();
						obs.Clear();
						collectables.Clear();
						w.crash = false;
						w.movementRate = 2;
						console.crazyFadeToBlack();
						fadeHandled = true;
						state = STATE_GAME_OVER;
						w.lastSavedScore = saveScore(w.score,scores);
					}
									
					break;
				}
				console.render();
				console.frameEnd(33);
			}
		}
		
		/// <summary>
		/// Draws the digits right-aligned, ending at x, from least significant leftwards; 123 puts
		/// 3 at x-8, 2 at x-16, 1 at x-24, and zero or a negative number draws nothing.
		/// </summary>
		public static void drawNumber(long number, int x, int y, ConsoleCore cc){
			int index = 1;
			while(number > 0){
				int n = (int) (number%10);
				cc.drawSprite(x-(index*8), y, 1, n);
				number/=10;
				index+=1;
			}
		}
		
		public static void loadSavedData(){
			if(File.Exists(savedLocation)){
				string[] lines = File.ReadAllLines(savedLocation);
				
				// A file that is the wrong length or lacks either marker is replaced by one
				// written from the current in-memory table.
				if(lines.Length != 11 || !lines[0].Equals("MAGIC!") || !lines[lines.Length-1].Equals("MAGIC!")){
					File.Delete(savedLocation);
					saveData();
					return;
				}
				
				try{
					for(int i=1;i<9+1;i++){
						scores[i-1] = long.Parse(lines[i]);
					}
				}catch{
					File.Delete(savedLocation);
					saveData();
				}
				
			}else{
				saveData();
			}
		}
		
		public static void saveData(){
			string[] lines = new string[11];
			lines[0] = "MAGIC!";
			lines[lines.Length-1] = lines[0];
			for(int i=1;i<9+1;i++){
				lines[i] = ""+scores[i-1];
			}
			
			File.WriteAllLines(savedLocation, lines);
		}
		
		/// <summary>
		/// Finds the first entry the score does not beat, so index is the count of entries it
		/// beats. For 90 in {10,80,100,...} index is 2, the 10 drops out, 80 shifts down and 90
		/// goes at rank 1. A score not above the lowest entry returns -1 and changes nothing.
		/// </summary>
		public static int saveScore(long score, long[] scores){
			int index = 0;
			while(index != 9){
				if(score <= scores[index])
					break;
				index+=1;
			}
			
			if(index == 0)
				return -1;
			
			int realIndex = index-1;
			for(int i =0;i<realIndex;i++){
				scores[i] = scores[i+1];
			}
			scores[realIndex] = score;
			
			saveData();	
			
			return realIndex;
		}
	}
}
