/*
 * Runs one playable stage: a grid of pooled tile entities, a fixed array of enemy slots, the
 * shared static player, a camera and the scripted events of each stage. setStage loads a named
 * stage from ScreenManager.stageDictionary, filling tiles and enemies through the EntityFactory
 * pools and then choosing camera, music, background, bosses and locked doors. Update then moves
 * the player, enemies, tiles and camera in that order, and runs the script chosen by stageName.
 * Draw shows the background, the tiles in the camera window, the enemies, the player, the dialogue
 * and the hearts. Camera.offSet, read by both UpdateTiles and DrawTiles, decides which part of the
 * grid is touched each frame, and the freeze and water helpers flood-fill connected water tiles.
 */
using GameStateManagement.Gameplay;
using GameStateManagement.GraphicsProcessing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.IO;

namespace GameStateManagement.LevelStorage
{
    /// <summary>
    /// Dispose unloads everything loaded through this level's own ContentManager, so textures held
    /// in the fields below must not be used after it.
    /// </summary>
    public class Level : IDisposable
    {
        private const int EntityLayer = 2;

        /// <summary>
        /// Kept as a field, not a local, because later phases of the Level4Part7 sequence run on
        /// later frames and still call e1.spawnSmoke after the other spawned enemies' locals are
        /// gone.
        /// </summary>
        private Enemy e1;

        /// <summary>
        /// When true, Update draws a fresh random offset every frame, and DrawTiles, the enemies
        /// and the player all add it to their draw positions.
        /// </summary>
        public bool shaking { get; set; }
        /// <summary>
        /// These three flags drive the Level4Part7 god sequence. First-phase is set by the spawn,
        /// second-phase after doneTimer expires, and godsDone after done3Timer, which also clears
        /// first-phase so the next frame takes the final branch.
        /// </summary>
        private bool godsDone = false;
        private bool godsFirstPhaseDone = false;
        private bool godsSecondPhaseDone = false;
        /// <summary>
        /// Orbit angle shared by both orbiting enemy types in Level3Secret. Each orbiter adds .0005
        /// to it, so with two orbiters it grows twice per frame.
        /// </summary>
        private float angle = 0f;


        /// <summary>
        /// Timer durations are set in the constructor and counted in milliseconds, because every
        /// Update call passes gameTime.ElapsedGameTime.Milliseconds.
        /// </summary>
        public TimerCustom freezeTimer;
        public TimerCustom rainTimer;
        public TimerCustom shakeTimer;
        public TimerCustom doneTimer;
        public TimerCustom done2Timer;
        public TimerCustom done3Timer;
        /// <summary>
        /// Wind push in Level4Part3: -1, 0 or 1, multiplied by 3 pixels per frame.
        /// lastRainDirection remembers the side of the last gust, so the calm phase knows which way
        /// to blow next.
        /// </summary>
        private int rainDirection;
        private int lastRainDirection = 1;

        /// <summary>
        /// Filled by findSurroundingEntities, which uses Contains on it as its visited set. It must
        /// be empty before each fill, which is why refreezeEntities and freezeSurroundingEntities
        /// replace it with a new list when they finish.
        /// </summary>
        private List<Entity> toFreezeList;

        /// <summary>
        /// Indexed [column, row]. The first constructor sizes it to the largest map, and width and
        /// height mark the part the current stage uses.
        /// </summary>
        public Entity[,] tiles { get; set; }
        /// <summary>
        /// Fixed slots. addEnemyToEnemies treats a null slot or an invisible enemy as free, and the
        /// removal methods hand the enemy back to the factory before nulling the slot.
        /// </summary>
        public Enemy[] enemies { get; set; }
        /// <summary>
        /// Visit marks for the water fills. findSurroundingEntitiesOld writes 1, and the Left and
        /// Right fills write 2, which blockSurroundingEntities later scans for and clears.
        /// </summary>
        public int[,] trackerArray { get; set; }
        /// <summary>
        /// Static, so every Level shares one player. Each run of the first constructor replaces it.
        /// </summary>
        public static Player player;
        public GameStateManagement.GraphicsProcessing.Camera camera { get; set; }
        public EntityFactory entityFactory { get; set; }
        /// <summary>
        /// Ten backgrounds. setStage picks one by matching backgroundName, so the load order in the
        /// constructor must match that index chain.
        /// </summary>
        public Texture2D[] layers;
        public Texture2D currentLayer;
        public Texture2D boss1Texture;
        public Texture2D boss2Texture;
        public Texture2D boss3Texture;
        public Texture2D boss4Texture;
        public Texture2D dialogueBox;
        /// <summary>
        /// Only its SourceRectangle is used, to cut the heart image from the tile sheet in Draw.
        /// </summary>
        private Animation heartAnimation;
        private Texture2D tileSheet;
        private Texture2D heartTexture;

        private Texture2D whiteTransition;
        private GraphicsProcessing.Transition transition;

        /// <summary>
        /// Tint override for the tiles. While it is not White, DrawTiles draws every tile in this
        /// color instead of the tile's own, and FlashAll steps it through a cycle.
        /// </summary>
        private Color color = Color.White;

        /// <summary>
        /// Slot where addEnemyToEnemies starts its search for a free slot. setStage resets it to 0.
        /// </summary>
        int nextEnemySlot = 0;
        /// <summary>
        /// Private and never assigned in this class, so it stays Vector2.Zero and the player is
        /// created at the origin.
        /// </summary>
        private Vector2 start;
        /// <summary>
        /// Read from Global.enemyCount when the level is constructed, and it fixes the length of
        /// enemies.
        /// </summary>
        private int MAX_ENEMIES = Global.enemyCount;
        /// <summary>
        /// Although InvalidPosition is declared below, static fields are initialized before any
        /// instance field, so exit really starts as (-1, -1).
        /// </summary>
        private Point exit = InvalidPosition;
        private static readonly Point InvalidPosition = new Point(-1, -1);
        private Vector2 shakeValue = new Vector2(0f, 0f);

        // Level game state.
        private string stageName;
        private String backgroundName;
        /// <summary>
        /// Set only by setStage, from the tile map's dimensions. The path constructor leaves both
        /// at 0, so Width and Height read 0 after it.
        /// </summary>
        private int width;
        private int height;
        /// <summary>
        /// Fixed seed, so the shake offsets follow the same sequence on each run.
        /// </summary>
        public Random random = new Random(354668);

        private ContentManager content;
        private SpriteFont gameFont;

        /// <summary>
        /// Each boss is created only when its stage is entered, either in setStage or, for boss4,
        /// in Update. Code that touches a boss first checks stageName, because outside its stage
        /// the field may be null or left over from an earlier visit.
        /// </summary>
        private Boss1 boss1;
        private Boss2Part1 boss2;
        private Boss3 boss3;
        private Boss4 boss4;

        /// <summary>
        /// Exposes the static player field, so every Level instance returns the same object.
        /// </summary>
        public Player Player
        {
            //SHOULD BE A READONLY
            get
            {
                return player;
            }
        }

        public ContentManager Content
        {
            get
            {
                return content;
            }
        }
        /// <summary>
        /// Builds the long-lived level state but no stage. It allocates the largest-size grid, the
        /// enemy slots and the tracker, loads every background and boss texture, and creates the
        /// player with this level as its owner. setStage must run before Update or Draw, because
        /// only setStage creates the camera and fills the grid.
        /// </summary>
        public Level(IServiceProvider serviceProvider, EntityFactory entityFactory)
        {
            // 5000, 8000 and 5000 ms for freeze, rain and shake, and 2000 ms for each step of the
            // god sequence.
            freezeTimer = new TimerCustom(5000);
            rainTimer = new TimerCustom(8000);
            shakeTimer = new TimerCustom(5000);
            doneTimer = new TimerCustom(2000);
            done2Timer = new TimerCustom(2000);
            done3Timer = new TimerCustom(2000);
            this.entityFactory = entityFactory;
            // The grid is square at Global.mapWidthHeight. Each stage uses only its top-left width
            // × height part, so a stage larger than this would overflow the array.
            tiles = new Entity[Global.mapWidthHeight, Global.mapWidthHeight];
            enemies = new Enemy[MAX_ENEMIES];
            trackerArray = new int[Global.mapWidthHeight, Global.mapWidthHeight];
            toFreezeList = new List<Entity>();
            // Create a new content manager to load content used just by this level.
            content= new ContentManager(serviceProvider, "Content");


            layers = new Texture2D[10];
            layers[0] = Content.Load<Texture2D>("Backgrounds/sky");
            layers[1] = Content.Load<Texture2D>("Backgrounds/black");
            layers[2] = Content.Load<Texture2D>("Backgrounds/white");
            layers[3] = Content.Load<Texture2D>("Backgrounds/1-1");
            layers[4] = Content.Load<Texture2D>("Backgrounds/1-2");
            layers[5] = Content.Load<Texture2D>("Backgrounds/1-1Later");
            layers[6] = Content.Load<Texture2D>("Backgrounds/Section3");
            layers[7] = Content.Load<Texture2D>("Backgrounds/Section4");
            layers[8] = Content.Load<Texture2D>("Backgrounds/Section5");
            layers[9] = Content.Load<Texture2D>("Backgrounds/space");
            // heartTexture and tileSheet load the same tile sheet.
            heartTexture = content.Load<Texture2D>("TileSheets/tilesVersion12");

            whiteTransition = content.Load<Texture2D>("whiteTransition");

            tileSheet = content.Load<Texture2D>("TileSheets/tilesVersion12");

            boss1Texture = content.Load<Texture2D>("Bosses/boss1WIP");
            boss2Texture = content.Load<Texture2D>("Bosses/Boss2");
            boss3Texture = content.Load<Texture2D>("Bosses/boss3");
            boss4Texture = content.Load<Texture2D>("Bosses/Boss4Proper");
            dialogueBox = content.Load<Texture2D>("DialogueBox");
            gameFont = content.Load<SpriteFont>("Retro2");
            //PLAYER TEXTURE HARDCODED
            player = new Player(start, Vector2.Zero, Color.White, this.entityFactory.texture, 0f, Vector2.One, SpriteEffects.None, Global.playerLayer, true, true, false, true, 0, 0f, AnimationFactory.getAnimation("Walk"), CollisionType.Passable, this);
            heartAnimation = AnimationFactory.getAnimation("88");

            // The transition's source rectangle covers the whole whiteTransition texture.
            transition = new Transition(Vector2.Zero, Vector2.Zero, Color.White, whiteTransition, new Rectangle(0, 0, whiteTransition.Width, whiteTransition.Height), 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0f);
        }
        //this ctor assumes we are using at tileSheet where tiles are identified by stringTileTypes
        public Level(IServiceProvider serviceProvider, String path, EntityFactory entityFactory)
        {
            // Reads the grid from a map file instead of the stage dictionary. LoadTilesNew throws
            // NotSupportedException when the static player is null, so this path relies on a
            // player created earlier by the other constructor.
            this.entityFactory = entityFactory;
            content = new ContentManager(serviceProvider, "Content");   // Create a new content manager to load content used just by this level.
            LoadTilesNew(path);
            // Creates ten empty slots and loads nothing into them, so currentLayer would be null
            // if a background were chosen from this array.
            layers = new Texture2D[10];

        }
        /// <summary>
        /// Returns every pooled tile to the factory. It rewinds the factory's slot counter, hides
        /// every entity, then nulls the grid. setStage calls it before updating width and height,
        /// so the loop clears the previous stage's area.
        /// </summary>
        public void makeAllEntitiesAvailable()
        {
            entityFactory.NextEntitySlot = 0;
            List<Entity> listy = entityFactory.EntityArray();
            for (int i = 0; i < listy.Count; i++)
            {
                listy[i].Visible = false;
            }
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    tiles[i, j] = null;
                }
            }
        }
        /// <summary>
        /// Same as above for enemies. It rewinds the factory's enemy counter, hides every pooled
        /// enemy and nulls every level slot.
        /// </summary>
        public void makeAllEnemiesAvailable()
        {
            entityFactory.NextEnemySlot = 0;
            List<Enemy> listy = entityFactory.EnemyArray();
            for (int i = 0; i < listy.Count; i++)
            {
                listy[i].Visible = false;
            }
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i] = null;
            }
        }
        /// <summary>
        /// Replaces the running stage with the one named. The order matters: reset the player,
        /// release both pools, fill the tiles, then the enemies, then build the camera over the new
        /// grid, and only then choose music, background and stage extras. GetCollision and the
        /// Level4Part6 script call it mid-frame, so the grid and enemies change under their
        /// callers.
        /// </summary>
        public void setStage(String stageName)
        {
            // Hearts go back to 3 on every stage entry, including re-entering the same stage.
            player.NumberOfHearts = 3;
            player.stopCarrying();
            player.StopGrabbing();
            player.resetBoundingRectangle();
            this.stageName = stageName;
            makeAllEntitiesAvailable();
            makeAllEnemiesAvailable();
            color = Color.White;
            // Forces a collection right after the pools are released.
            GC.Collect();

            nextEnemySlot = 0;

            int[,] tileMap;
            // TryGetValue leaves tileMap as null for an unknown stage name, and the GetLength call
            // below then throws NullReferenceException.
            ScreenManager.stageDictionary.TryGetValue(stageName, out tileMap);
            int[,] enemyMap;
            // The enemy map's key is the stage name with "Enemy" appended, e.g. "Level2Part6.TXT"
            // gives "Level2Part6.TXTEnemy". It is indexed with the tile map's bounds, so both maps
            // must share dimensions.
            ScreenManager.stageDictionary.TryGetValue(stageName + "Enemy", out enemyMap);
            // GetLength(0) is the first index, the column, matching tiles[x, y].
            width = tileMap.GetLength(0);
            height = tileMap.GetLength(1);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    if (i < width && j < height)
                    {
                        // tileMap[i, j] + "" turns the number into the string type key the factory
                        // expects, e.g. 302 becomes "302".
                        tiles[i, j] = LoadTile(tileMap[i, j] + "", i, j);
                    }
                    else
                    {
                        tiles[i, j] = LoadTile("0", i, j);
                    }
                }
            }
            // k packs the enemies into consecutive slots from 0 in column-major order. A map with
            // more nonzero cells than MAX_ENEMIES throws IndexOutOfRangeException.
            int k = 0;
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // A cell of 0 means no enemy there.
                    if (enemyMap[i, j] + "" != "0" && i < width && j < height)
                    {
                        enemies[k] = LoadEnemy(enemyMap[i, j] + "", i, j);
                        k++;
                    }
                }
            }
            // A new camera for each stage, built after the tiles and enemies exist.
            camera = new GameStateManagement.GraphicsProcessing.Camera(player, this);
            camera.SetForNewStage();
            // The per-stage shake, background, grab permission, song and transition all come from
            // LevelTransitionManager lookups keyed by the stage name.
            shaking = LevelTransitionManager.getShaking(stageName);
            backgroundName = LevelTransitionManager.getBackgroundName(stageName);
            player.CanGrab = LevelTransitionManager.getCanGrab(stageName);
            


            // Stops the previous stage's sounds before the new song starts.
            ScreenManager.audioManager.StopAllSounds();
            String songName = LevelTransitionManager.getSongName(stageName);
            // An empty song name means silence. "Underground" and "god room" play at volume .6 and
            // every other song at .4, with the same trailing arguments.
            if (songName != "")
            {
                if (songName == "Underground")
                {
                    ScreenManager.audioManager.PlaySound(songName, .6f, 0, 0, true);
                }
                else if (songName == "god room")
                {
                    ScreenManager.audioManager.PlaySound(songName, .6f, 0, 0, true);
                }
                else
                {
                    ScreenManager.audioManager.PlaySound(songName, .4f, 0, 0, true);
                }

            }
            // An unmatched background name leaves currentLayer as it was, which is the previous
            // stage's background, or null before any stage has been set.
            if (backgroundName == "sky")
            {
                currentLayer = layers[0];
            }
            else if (backgroundName == "black")
            {
                currentLayer = layers[1];
            }
            else if (backgroundName == "white")
            {
                currentLayer = layers[2];
            }
            else if (backgroundName == "1-1")
            {
                currentLayer = layers[3];
            }
            else if (backgroundName == "1-2")
            {
                currentLayer = layers[4];
            }
            else if (backgroundName == "1-1Later")
            {
                currentLayer = layers[5];
            }
            else if (backgroundName == "Section3")
            {
                currentLayer = layers[6];
            }
            else if (backgroundName == "Section4")
            {
                currentLayer = layers[7];
            }
            else if (backgroundName == "Section5")
            {
                currentLayer = layers[8];
            }
            else if (backgroundName == "space")
            {
                currentLayer = layers[9];
            }

            // Rewinds the god-sequence timers so the Level4Part7 script can run again on a later
            // visit.
            doneTimer.Reset();
            done2Timer.Reset();
            done3Timer.Reset();
            // The first boss room adds boss1 to the enemy slots and gives its eye and chin parts
            // this level. It then locks and blackens every door with x < 15, until Update sees
            // boss1.Life reach 0.
            if (stageName == "Level1BottomBossRoom.TXT")
            {
                boss1 = new Boss1(new Vector2(0, 700), new Vector2(0, 0), Color.White, boss1Texture, 0f, Vector2.One, SpriteEffects.None, 0.000001f, true, true, false, true, 0, 0f, AnimationFactory.getAnimation("Boss1"), CollisionType.Impassable, this);
                addEnemyToEnemies(boss1);
                boss1.eye.level = this;
                boss1.chin.level = this;
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        // Dereferences every cell without a null check, so each cell inside width
                        // × height must hold a tile. The same holds for the other door loops
                        // below.
                        if (tiles[x, y].IsDoor && x < 15)
                        {
                            tiles[x, y].Locked = true;
                            tiles[x, y].Color = Color.Black;
                        }
                    }
                }
            }
            else if (stageName == "Level1TowerTopSecret2.TXT")
            {
                // The secret rooms start with every door locked. Update unlocks them when the
                // player's dialogue reaches a set index.
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        if (tiles[x, y].IsDoor)
                        {
                            tiles[x, y].Locked = true;
                        }
                    }
                }
            }
            else if(stageName == "Level1Update1.TXT" || stageName == "Level1Tower.TXT" || stageName == "Level1Outside.TXT" || stageName == "Level1TowerTop.TXT")
            {
                // These four stages swap the stage song for the intro. Update starts the looping
                // "Stage 1" song only once the intro, stage and boss-defeated sounds are all
                // inactive.
                ScreenManager.audioManager.StopAllSounds();
                ScreenManager.audioManager.PlaySound("Stage 1 Intro", .3f);

            }
            else if (stageName == "Level2Secret.TXT")
            {
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        if (tiles[x, y].IsDoor)
                        {
                            tiles[x, y].Locked = true;
                        }
                    }
                }
            }
            else if (stageName == "Level2Part6.TXT")
            {
                // Boss2 sleeps at tile (58, 50), converted to pixels. Update moves it to tile (58,
                // 89) and makes it attack once a Freezer enemy is grabbed or picked up.
                boss2 = new Boss2Part1(new Vector2(58*Global.TileWidth, 50 * Global.TileHeight), new Vector2(0, 0), Color.White, boss2Texture, 0f, Vector2.One, SpriteEffects.None, 0.000001f, true, true, false, true, 0, 5000f, AnimationFactory.getAnimation("SleepingBoss"), CollisionType.Impassable, this);
                boss2.Visible = true;
                addEnemyToEnemies(boss2);

            }
            else if (stageName == "Level3Part7.TXT")
            {
                // Boss3 starts at tile (24, 49). Update watches for its Dead state to open the
                // exit.
                boss3 = new Boss3(new Vector2(24 * Global.TileWidth, 49 * Global.TileHeight), new Vector2(0, 0), Color.White, boss3Texture, 0f, Vector2.One, SpriteEffects.None, 0.000001f, true, true, false, true, 0, 5000f, AnimationFactory.getAnimation("Boss3"), CollisionType.Impassable, this);
                boss3.Visible = true;
                addEnemyToEnemies(boss3);
            }
            else if (stageName == "Level3Secret.TXT")
            {
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        if (tiles[x, y].IsDoor)
                        {
                            tiles[x, y].Locked = true;
                        }
                    }
                }
            }
            else if (stageName == "Level4Part6.TXT")
            {
                // Rewound on entry so the five-second shake after the talk counts from zero.
                shakeTimer.Reset();
            }
            else if(stageName == "Level4Part3.TXT")
            {
                // Starts calm with the last gust set to -1, so after the first 8000 ms the wind
                // blows toward +1.
                rainTimer.Reset();
                lastRainDirection = -1;
                rainDirection = 0;
            }
            else if(stageName == "Level4Part7.TXT")
            {
                // Clears the sequence flags so the gods' script starts at its first phase on each
                // entry.
                godsDone=false;
                godsFirstPhaseDone = false;
                godsSecondPhaseDone = false;
            }
            // Selected last, after the stage is fully built.
            transition.setTransitionType(LevelTransitionManager.getTransition(stageName));

            
        }
        /// <summary>
        /// Parses a text map. The first line is a header holding two bracketed sizes, and the
        /// following lines hold brace-delimited rows of tile type strings. Columns are filled left
        /// to right, and a line containing '}' moves to the next row.
        /// </summary>
        private void LoadTilesNew(string path)
        {
            //FOR THIS we are assuming the first line of every map describes the contents. 
            //we have numRows, numCols etc etc.
            //following lines are a 2d array of TileString tiles.
            int levelWidth = 0;
            int levelHeight = 0;
            List<String> listTiles = new List<String>();
            using (StreamReader reader = new StreamReader(path))
            {

                // The header line is also the first line tested by the loop below.
                String line = reader.ReadLine();
                // Splitting "name[A][B]" on '[' and ']' puts A at index 1 and B at index 3, so A
                // is the height and B the width.
                String[] splits = line.Split(new char[] { '[', ']' });
                // Convert.ToInt16 throws FormatException on a non-numeric size and
                // OverflowException above 32767.
                levelWidth = Convert.ToInt16(splits[3]);
                levelHeight = Convert.ToInt16(splits[1]);

                // A line with none of "unsigned", "[" or "x" is kept as a tile row. The first line
                // containing "unsigned" or "x" ends reading, and other lines with "[" are skipped.
                // If the header itself contains "unsigned" or "x", no rows are collected.
                while (line != null)
                {
                    if (line.IndexOf("unsigned") == -1 && line.IndexOf("[") == -1 && line.IndexOf("x") == -1)
                    {
                        listTiles.Add(line);
                        line = reader.ReadLine();
                    }
                    else if (line.IndexOf("unsigned") != -1 || line.IndexOf("x") != -1)
                    {
                        line = reader.ReadLine();
                        break;
                    }
                    else
                    {
                        line = reader.ReadLine();
                    }
                }

                // The grid is replaced with one of exactly the header's size, not the largest-map
                // size.
                tiles = new Entity[levelWidth, levelHeight];
                int i = 0;
                int j = 0;

                for (int l = 0; l < listTiles.Count; l++)
                {
                    String currLine = listTiles[l];
                    // Splitting on braces, commas and semicolons isolates the tokens. For
                    // "{1,2,3}," the pieces are "", "1", "2", "3", "", "". The loop stops before
                    // the last piece, skips the blank ones and places 1, 2 and 3 in columns 0 to
                    // 2.
                    String[] currLineArray = currLine.Split(new char[] { '{', '}', ',', ';' });
                    //because of end in array, we only go to one before max in it.
                    for (int k = 0; k < currLineArray.Length - 1; k++)
                    {
                        //add space to allocate for empty tiels {,,}
                        if (!currLineArray[k].Trim().Equals(""))
                        {
                            String currString = currLineArray[k].Trim();
                            Entity currTile = LoadTile(currString, i, j);
                            // i counts only non-empty tokens, so a blank token does not leave a
                            // gap in the row.
                            tiles[i++, j] = currTile;
                        }
                    }
                    // A row that closes with '}' ends the grid row, so a row written across
                    // several lines fills one grid row until its closing brace.
                    if (listTiles[l].IndexOf('}') != -1)
                    {
                        j++;
                        i = 0;
                    }

                }
                // Tests the static player, not anything found in the map.
                if (Player == null)
                {
                    throw new NotSupportedException("A level must have a starting point.");
                }
                camera = new GameStateManagement.GraphicsProcessing.Camera(player, this);
            }
        }

        /// <summary>
        /// x and y are grid cells passed as a Vector2. The factory hands back a pooled entity for
        /// that type.
        /// </summary>
        private Entity LoadTile(string tileType, int x, int y)
        {
            return entityFactory.getAvailableEntity(new Vector2(x, y), tileType, this);
        }
        private Enemy LoadEnemy(string tileType, int x, int y)
        {

            return entityFactory.getAvailableEnemy(new Vector2(x, y), tileType, this);
        }

        /// <summary>
        /// Unloads the level content.
        /// </summary>
        public void Dispose()
        {
            // Releases every asset loaded through this level's ContentManager.
            Content.Unload();

        }

        public String StageName
        {
            get
            {
                return this.stageName;
            }
            set
            {
                stageName = value;
            }
        }

        public String BackgroundName
        {
            get
            {
                return this.backgroundName;
            }
        }

        /// <summary>
        /// Column bounds use Width, so off the left or right edge is a wall. Above or below the
        /// grid is passable, so falling out is caught by Update's death check instead of here. A
        /// cell holding an Enemy counts as passable.
        /// </summary>
        public CollisionType GetCollision(int x, int y)
        {
            if (x < 0 || x >= Width)
            {
                return CollisionType.Impassable;
                //might need to change, enemies collision handling with walls is what is allowing it.
            }
            if (y < 0 || y >= Height)
            {
                return CollisionType.Passable;
            }
            if (tiles[x, y] is Enemy)
                return CollisionType.Passable;
            return tiles[x, y].collisionType;
        }
        /// <summary>
        /// Player version: stepping off a side edge asks LevelTransitionManager for a neighbouring
        /// stage at that pixel position. If one exists, it moves the player and loads the stage
        /// inside this collision check, returning SwitchLevels so the caller knows the grid was
        /// replaced.
        /// </summary>
        public CollisionType GetCollision(int x, int y, Player player)
        {
            if (x < 0 || x >= Width)
            {
                String newStage = LevelTransitionManager.getNextStage(new Vector2(x * Global.TileWidth, y * Global.TileHeight), stageName);
                if (newStage != "")
                {
                    // The player is placed before setStage runs, so the new stage is built around
                    // the arrival position.
                    Player.Position = LevelTransitionManager.getPlayerPosition(stageName, newStage);
                    setStage(newStage);
                    return CollisionType.SwitchLevels;
                }
                return CollisionType.Impassable;
                //might need to change, enemies collision handling with walls is what is allowing it.
            }
            if (y < 0 || y >= Height)
            {
                return CollisionType.Passable;
            }
            if (tiles[x, y] is Enemy)
                return CollisionType.Passable;
            return tiles[x, y].collisionType;
        }

        /// <summary>
        /// Interior cells, with x and y both above 0, return at once. Row 0 and column 0 fall
        /// through to the later checks, e.g. (0, 5) passes them and returns tiles[0, 5] unless that
        /// cell holds an Enemy.
        /// </summary>
        public Entity GetEntity(int x, int y)
        {
            if (x > 0 && x < Width && y > 0 && y < Height)
            {
                return tiles[x, y];
            }
            if (y < 0 || y >= Height)
            {
                return null;
            }

            if (x < 0 || x >= Width || tiles[x, y] is Enemy)
                return null;
            return tiles[x, y];
        }

        /// <summary>
        /// Pixel rectangle of a cell, e.g. cell (3, 2) starts at (3 × TileWidth, 2 × TileHeight)
        /// and is one tile in size.
        /// </summary>
        public Rectangle GetBounds(int x, int y)
        {
            return new Rectangle(x * Global.TileWidth, y * Global.TileHeight, Global.TileWidth, Global.TileHeight);
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }
        /// <summary>
        /// Runs one frame: shake offset, then player, enemies and tiles, the fall-death check, the
        /// camera, the script of the current stage, and finally the transition.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (shaking == true)
            {
                // Each component is an integer from 0 to 9, because NextDouble is below 1 and the
                // cast truncates.
                shakeValue = new Vector2((int)(random.NextDouble() * 10), (int)(random.NextDouble() * 10));
            }
            else
            {
                shakeValue = Vector2.Zero;
            }
            Player.Update(gameTime);
            UpdateEnemies(gameTime);
            UpdateTiles(gameTime);

            //auto lose level branch

            if (Player.BoundingRectangle.Top >= Height * Global.TileHeight)
            {
                // Falling below the grid drops anything held and sets hearts to -1, which other
                // code reads as the loss. Draw shows no hearts for it.
                player.stopCarrying();
                player.StopGrabbing();
                player.NumberOfHearts = -1;
            }



            // The camera updates after the player has moved, so it follows this frame's position.
            camera.Update(gameTime);

            if (stageName == "Level1BottomBossRoom.TXT")
            {
                boss1.Update(gameTime);
                // Life 0 triggers the victory once. Setting it to -1 keeps the branch from
                // repeating, and it unlocks and whitens the doors locked in setStage.
                if (boss1.Life == 0)
                {
                    ScreenManager.audioManager.StopAllSounds();
                    ScreenManager.audioManager.PlaySound("Boss Defeated (Intro)");
                    boss1.Life = -1;
                    for (int x = 0; x < width; x++)
                    {
                        for (int y = 0; y < height; y++)
                        {
                            if (tiles[x, y].IsDoor && tiles[x, y].Locked)
                            {
                                tiles[x, y].Locked = false;
                                tiles[x, y].Color = Color.White;
                            }
                        }
                    }
                }
            }
            else if (stageName == "Level1Update1.TXT" || stageName == "Level1Tower.TXT" || stageName == "Level1Outside.TXT" || stageName == "Level1TowerTop.TXT")
            {

                // Restarts the looping stage song only when none of the three tracks is playing,
                // so the intro and the boss-defeated jingle finish first.
                if (!ScreenManager.audioManager.IsSoundActive("Stage 1 Intro") &&
                    !ScreenManager.audioManager.IsSoundActive("Stage 1") &&
                    !ScreenManager.audioManager.IsSoundActive("Boss Defeated (Intro)"))
                {
                    ScreenManager.audioManager.PlaySound("Stage 1", .3f, 0, 0, true);
                }
            }
            else if (stageName == "Level3Part7.TXT")
            {
                // Checked every frame after death. Once, the boss is removed and the four tiles at
                // (29..30, 43..44) are replaced by the door.
                if (boss3.BossState == Boss3.State.Dead && !tiles[29, 43].IsDoor)
                {
                    removeEnemyFromEnemies(boss3);
                    convertTile(29, 43, "184");
                    convertTile(30, 43, "185");
                    convertTile(29, 44, "200");
                    convertTile(30, 44, "201");
                }
            }
            else if (stageName == "Level2Part6.TXT")
            {
                // Only slots 0 to 4 are checked. While boss2 is waiting, grabbing or picking up a
                // Freezer there moves it to tile (58, 89), puffs smoke and sets it attacking.
                for (int t = 0; t < 5; t++)
                {

                    if (boss2.BossState == Boss2Part1.State.Waiting && enemies[t] != null && enemies[t].enemyType == EnemyType.Freezer)
                    {
                        if (enemies[t].grabbed == true || enemies[t].PickedUp == true)
                        {
                            boss2.Position = new Vector2(58 * Global.TileWidth, 89 * Global.TileHeight);
                            boss2.spawnSmoke(boss2.Position, new Vector2(4, 6));
                            boss2.BossState = Boss2Part1.State.Attacking;
                        }
                    }

                }

            }
            else if (stageName == "Level1TowerTopSecret.TXT")
            {
                // Grabbing is forced on every frame on this stage, whatever setStage read from
                // LevelTransitionManager.
                player.CanGrab = true;
            }
            else if (stageName == "Level1TowerTopSecret2.TXT")
            {
                // Reaching dialogue index 2 unlocks every door that setStage locked.
                if (Player.CurrentDialogueIndex == 2)
                {
                    for (int x = 0; x < width; x++)
                    {
                        for (int y = 0; y < height; y++)
                        {
                            if (tiles[x, y].IsDoor && tiles[x, y].Locked)
                            {
                                tiles[x, y].Locked = false;
                            }
                        }
                    }

                }
                // Once any enemy has been talked to, every talked-to enemy gets the follow-up
                // dialogue. This reruns each frame, reassigning the same lines.
                for (int t = 0; t < enemies.Length; t++)
                {
                    if (enemies[t] != null)
                    {
                        if (enemies[t].TalkedTo)
                        {
                            for (int i = 0; i < enemies.Length; i++)
                            {
                                if (enemies[i] != null)
                                {
                                    if (enemies[i].TalkedTo)
                                    {
                                        enemies[i].Dialogue = ScreenManager.getDialogue("VishnuKurma2", stageName);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else if (stageName == "Level2Secret.TXT")
            {
                if (Player.CurrentDialogueIndex == 2)
                {
                    for (int x = 0; x < width; x++)
                    {
                        for (int y = 0; y < height; y++)
                        {
                            if (tiles[x, y].IsDoor && tiles[x, y].Locked)
                            {
                                tiles[x, y].Locked = false;
                            }
                        }
                    }

                }
                for (int t = 0; t < enemies.Length; t++)
                {
                    if (enemies[t] != null)
                    {
                        if (enemies[t].TalkedTo)
                        {
                            for (int i = 0; i < enemies.Length; i++)
                            {
                                if (enemies[i] != null)
                                {
                                    if (enemies[i].TalkedTo)
                                    {
                                        enemies[i].Dialogue = ScreenManager.getDialogue("VishnuVaraha2", stageName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (stageName == "Level3Secret.TXT")
            {
                // Orbiting enemies: the two listed types circle a point at screen (640, 240)
                // shifted by the camera offset, with radii 100 and 250. At angle 0 the inner one
                // sits at center + (100, 0).
                for (int x = 0; x < enemies.Length; x++)
                {
                    if (enemies[x] != null)
                    {
                        if (enemies[x].Type == "718")
                        {
                            float radius = 100;
                            Vector2 center = new Vector2(640, 240) - GameStateManagement.GraphicsProcessing.Camera.offSet;
                            Vector2 location = center + Vector2.Transform(new Vector2(radius, 0), Matrix.CreateRotationZ(angle));
                            // CreateRotationZ takes radians, and the modulo keeps angle below 90
                            // radians. The outer orbiter uses angle × 1.5, so it turns faster.
                            angle = angle % 90;
                            angle += .0005f;
                            location = new Vector2((int)location.X, (int)location.Y);
                            enemies[x].Position = location;
                        }
                        if (enemies[x].Type == "782")
                        {
                            float radius = 250;
                            Vector2 center = new Vector2(640, 240) - GameStateManagement.GraphicsProcessing.Camera.offSet;
                            Vector2 location = center + Vector2.Transform(new Vector2(radius, 0), Matrix.CreateRotationZ(angle * 1.5f));
                            angle = angle % 90;
                            angle += .0005f;
                            location = new Vector2((int)location.X, (int)location.Y);
                            enemies[x].Position = location;
                        }
                    }
                }
                // Here the unlock comes at dialogue index 1.
                if (Player.CurrentDialogueIndex == 1)
                {
                    for (int x = 0; x < width; x++)
                    {
                        for (int y = 0; y < height; y++)
                        {
                            if (tiles[x, y].IsDoor && tiles[x, y].Locked)
                            {
                                tiles[x, y].Locked = false;
                            }
                        }
                    }

                }
                for (int t = 0; t < enemies.Length; t++)
                {
                    if (enemies[t] != null)
                    {
                        if (enemies[t].TalkedTo)
                        {
                            for (int i = 0; i < enemies.Length; i++)
                            {
                                if (enemies[i] != null)
                                {
                                    if (enemies[i].TalkedTo)
                                    {
                                        enemies[i].Dialogue = ScreenManager.getDialogue("VishnuNarasimha2", stageName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (stageName == "Level4Part3.TXT")
            {
                // Pushes the player 3 pixels per frame in rainDirection. Each 8000 ms step changes
                // the wind: calm after -1 goes to +1, then calm, then -1, then calm, then +1, and
                // so on. Rain enemies are then rotated by rainDirection × 50.
                rainTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                player.Position = new Vector2(player.Position.X + (rainDirection * 3), player.Position.Y);
                if (rainTimer.Done == true)
                {
                    rainTimer.Reset();
                    if (rainDirection == -1)
                    {
                        lastRainDirection = -1;
                        rainDirection = 0;
                    }
                    else if (rainDirection == 0)
                    {
                        if (lastRainDirection == -1)
                        {
                            rainDirection = 1;
                        }
                        else
                        {
                            rainDirection = -1;
                        }
                    }
                    else if (rainDirection == 1)
                    {
                        rainDirection = 0;
                        lastRainDirection = 1;
                    }
                    for (int x = 0; x < enemies.Length; x++)
                    {
                        if (enemies[x] != null)
                        {
                            if (enemies[x].Type == "Rain")
                            {
                                enemies[x].Rotation = rainDirection * 50;
                            }
                        }
                    }
                }
            }
            else if (stageName == "Level4Part6.TXT")
            {

                // Talking to the dying warlock swaps its dialogue. Talking to a 283 or 315 enemy
                // starts the shake, and shakeTimer advances only in frames where such an enemy is
                // found. After 5000 ms the stage switches to Level4Part7 from inside this loop,
                // which then continues over the new stage's enemies.
                for (int i = 0; i < enemies.Length; i++)
                {
                    if (enemies[i] != null)
                    {
                        if (enemies[i].TalkedTo == true && enemies[i].Type == "WarlockDying")
                        {
                            enemies[i].Dialogue = ScreenManager.getDialogue("Warlock2",stageName);
                        }
                        if (enemies[i] != null)
                        {
                            if (enemies[i].TalkedTo == true)
                            {
                                if (enemies[i].Type == "283" || enemies[i].Type == "315")
                                {
                                    shaking = true;
                                    shakeTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                                    if (shakeTimer.Done == true)
                                    {
                                        shaking = false;
                                        Player.Position = LevelTransitionManager.getPlayerPosition(stageName, "Level4Part7.TXT");
                                        setStage("Level4Part7.TXT");

                                    }
                                }
                            }
                        }

                    }
                }
                // Dialogue index 9 ends the talk, removes the listed enemies, spawns the warlock,
                // eggs and mutating queen at fixed cells, then sets the index to 5 so the next
                // frame runs the falling branch below.
                if (Player.CurrentDialogueIndex == 9)
                {
                    Player.Talking = false;

                    for (int i = 0; i < enemies.Length; i++)
                    {
                        if (enemies[i] != null)
                        {
                            if (enemies[i].Type == "526" || enemies[i].Type == "527" ||
                                enemies[i].Type == "558" || enemies[i].Type == "559" ||
                                enemies[i].Type == "526" ||
                                enemies[i].Type == "526" ||
                                enemies[i].Type == "280" || enemies[i].Type == "281" ||
                                enemies[i].Type == "282" || enemies[i].Type == "312" ||
                                enemies[i].Type == "314" || enemies[i].Type == "344" ||
                                enemies[i].Type == "346" || enemies[i].Type == "376" ||
                                enemies[i].Type == "377" || enemies[i].Type == "378" ||
                                enemies[i].Type == "347" || enemies[i].Type == "379")
                            {
                                removeEnemyFromEnemies(enemies[i]);
                            }

                        }
                    }
                    entityFactory.getAvailableEnemy(new Vector2(15, 41), "WarlockDying", this);
                    entityFactory.getAvailableEnemy(new Vector2(22, 35), "UpperLeftEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(24, 35), "UpperRightEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(23, 35), "UpperMiddle", this);
                    entityFactory.getAvailableEnemy(new Vector2(23, 38), "LowerMiddle", this);
                    entityFactory.getAvailableEnemy(new Vector2(22, 36), "MiddleUpperLeftEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(24, 36), "MiddleUpperRightEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(22, 37), "MiddleLowerLeftEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(24, 37), "MiddleLowerRightEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(22, 38), "LowerLeftEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(24, 38), "LowerRightEgg", this);
                    entityFactory.getAvailableEnemy(new Vector2(23, 36), "QueenTopMutating", this);
                    entityFactory.getAvailableEnemy(new Vector2(23, 37), "QueenBottomMutating", this);

                    Player.CurrentDialogueIndex = 5;
                }
                else if (Player.CurrentDialogueIndex == 5)
                {
                    // Only the first 30 slots are checked. Each queen half starts falling after
                    // animation frame 14. Once below 2688 or 2752 pixels it is replaced by the 283
                    // or 315 enemy, which the talk check above reacts to.
                    for (int i = 0; i < 30; i++)
                    {
                        if (enemies[i] != null)
                        {
                            if (enemies[i].CurrentAnimation.CurrentFrameIndex > 14 && enemies[i].Type == "QueenTopMutating")
                            {
                                enemies[i].GravityFactor = new Vector2(0, 1);
                                enemies[i].Direction = new Vector2(0, 50);
                                if (enemies[i].Position.Y > 2688)
                                {
                                    removeEnemyFromEnemies(enemies[i]);
                                    entityFactory.getAvailableEnemy(new Vector2(23, 42), "283", this);
                                }
                            }
                            else if (enemies[i] != null)
                            {
                                if (enemies[i].CurrentAnimation.CurrentFrameIndex > 14 && enemies[i].Type == "QueenBottomMutating")
                                {
                                    enemies[i].GravityFactor = new Vector2(0, 1);
                                    enemies[i].Direction = new Vector2(0, 50);
                                    if (enemies[i].Position.Y > 2752)
                                    {
                                        removeEnemyFromEnemies(enemies[i]);
                                        entityFactory.getAvailableEnemy(new Vector2(23, 43), "315", this);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (stageName == "Level4Part7.TXT")
            {
                

                // Each step of the god sequence runs only in frames where a talked-to god enemy is
                // found, and once per such enemy, so several talked-to gods advance the timers
                // several times per frame.
                for (int i = 0; i < enemies.Length; i++)
                {
                    if (enemies[i] != null)
                    {
                        if (enemies[i].TalkedTo == true)
                        {
                            // Talking to any of these god sprites drives a three-phase sequence
                            // through godsFirstPhaseDone, godsSecondPhaseDone and godsDone.
                            if (enemies[i].Type == "529" || enemies[i].Type == "530" || enemies[i].Type == "531" || enemies[i].Type == "561" || enemies[i].Type == "562" || enemies[i].Type == "563" || enemies[i].Type == "593" || enemies[i].Type == "594" || enemies[i].Type == "595" || enemies[i].Type == "625" || enemies[i].Type == "626" || enemies[i].Type == "627" || enemies[i].Type == "657" || enemies[i].Type == "658" || enemies[i].Type == "659")
                            {
                                player.Talking = false;
                                player.Talker = null;
                                // Phase one runs once: it swaps four tiles at (23..24, 93..94),
                                // spawns a block of enemies, mirrors twelve of them, puffs smoke
                                // at four pixel points and starts the shake.
                                if (godsDone == false && godsFirstPhaseDone == false)
                                {
                                    convertTile(23, 93, "226");
                                    convertTile(24, 93, "227");
                                    convertTile(23, 94, "242");
                                    convertTile(24, 94, "243");
                                    entityFactory.getAvailableEnemy(new Vector2(25, 88), "186", this);
                                    entityFactory.getAvailableEnemy(new Vector2(26, 88), "187", this);
                                    entityFactory.getAvailableEnemy(new Vector2(25, 89), "202", this);
                                    entityFactory.getAvailableEnemy(new Vector2(26, 89), "203", this);
                                    entityFactory.getAvailableEnemy(new Vector2(25, 90), "218", this);
                                    entityFactory.getAvailableEnemy(new Vector2(26, 90), "219", this);
                                    e1 = entityFactory.getAvailableEnemy(new Vector2(34, 92), "287", this);
                                    Enemy e2 = entityFactory.getAvailableEnemy(new Vector2(35, 92), "286", this);
                                    Enemy e3 = entityFactory.getAvailableEnemy(new Vector2(34, 93), "319", this);
                                    Enemy e4 = entityFactory.getAvailableEnemy(new Vector2(35, 93), "318", this);
                                    Enemy e5 = entityFactory.getAvailableEnemy(new Vector2(34, 94), "351", this);
                                    Enemy e6 = entityFactory.getAvailableEnemy(new Vector2(35, 94), "350", this);
                                    e1.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e2.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e3.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e4.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e5.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e6.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    Enemy e7 = entityFactory.getAvailableEnemy(new Vector2(32, 88), "525", this);
                                    Enemy e8 = entityFactory.getAvailableEnemy(new Vector2(33, 88), "524", this);
                                    Enemy e9 = entityFactory.getAvailableEnemy(new Vector2(32, 89), "557", this);
                                    Enemy e10 = entityFactory.getAvailableEnemy(new Vector2(33, 89), "556", this);
                                    Enemy e11 = entityFactory.getAvailableEnemy(new Vector2(32, 90), "589", this);
                                    Enemy e12 = entityFactory.getAvailableEnemy(new Vector2(33, 90), "588", this);
                                    e7.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e8.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e9.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e10.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e11.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    e12.SpriteEffectsRef = SpriteEffects.FlipHorizontally;
                                    Vector2 size = new Vector2(3, 6);
                                    e1.spawnSmoke(new Vector2(1600, 5632), size);
                                    e1.spawnSmoke(new Vector2(1472, 5952), size);
                                    e1.spawnSmoke(new Vector2(2176, 5888), size);
                                    e1.spawnSmoke(new Vector2(2048, 5632), size);

                                    shaking = true;
                                    godsFirstPhaseDone = true;
                                }
                                else if (godsFirstPhaseDone == true)
                                {
                                    // Phase two comes after doneTimer's 2000 ms. It adds four new
                                    // enemies and removes four god types, leaving smoke where each
                                    // was.
                                    doneTimer.Update(gameTime.ElapsedGameTime.Milliseconds);
                                    if (doneTimer.Done == true && godsSecondPhaseDone == false)
                                    {
                                        godsSecondPhaseDone = true;
                                        e1.spawnSmoke(new Vector2(1856, 5888), new Vector2(3, 3));
                                        entityFactory.getAvailableEnemy(new Vector2(29, 92), "754", this);
                                        entityFactory.getAvailableEnemy(new Vector2(30, 92), "755", this);
                                        entityFactory.getAvailableEnemy(new Vector2(29, 93), "786", this);
                                        entityFactory.getAvailableEnemy(new Vector2(30, 93), "787", this);
                                        removeAllInstancesOf("594", new Vector2(2, 2));
                                        removeAllInstancesOf("595", new Vector2(2, 2));
                                        removeAllInstancesOf("626", new Vector2(2, 2));
                                        removeAllInstancesOf("627", new Vector2(2, 2));


                                    }
                                    else if (godsSecondPhaseDone == true && done2Timer.Done == false)
                                    {
                                        // After done2Timer's 2000 ms more, it clears the four
                                        // tiles back to "0" and removes every enemy except
                                        // flippers, drills, smoke, the remaining gods and the four
                                        // phase-two types.
                                        done2Timer.Update(gameTime.ElapsedGameTime.Milliseconds);
                                        if (done2Timer.Done == true)
                                        {
                                            Vector2 size = new Vector2(3, 6);
                                            e1.spawnSmoke(new Vector2(1600, 5632), size);
                                            e1.spawnSmoke(new Vector2(1472, 5952), size);
                                            e1.spawnSmoke(new Vector2(2176, 5888), size);
                                            e1.spawnSmoke(new Vector2(2048, 5632), size);
                                            convertTile(23, 93, "0");
                                            convertTile(24, 93, "0");
                                            convertTile(23, 94, "0");
                                            convertTile(24, 94, "0");
                                            for (int i2 = 0; i2 < enemies.Length; i2++)
                                            {
                                                if (enemies[i2] != null)
                                                {
                                                    if (enemies[i2].enemyType != EnemyType.Invisible_Flipper && enemies[i2].enemyType != EnemyType.Drill &&
                                                        enemies[i2].enemyType != EnemyType.Smoke &&
                                                        enemies[i2].Type != "529" && enemies[i2].Type != "530" && enemies[i2].Type != "531" && enemies[i2].Type != "561" &&
                                                        enemies[i2].Type != "562" && enemies[i2].Type != "563" && enemies[i2].Type != "593" && enemies[i2].Type != "594" && enemies[i2].Type != "595" && enemies[i2].Type != "625" && enemies[i2].Type != "626" && enemies[i2].Type != "627" && enemies[i2].Type != "657" && enemies[i2].Type != "658" && enemies[i2].Type != "659" &&
                                                        enemies[i2].Type != "754" && enemies[i2].Type != "755" && enemies[i2].Type != "786" && enemies[i2].Type != "787")
                                                    {
                                                        removeEnemyFromEnemies(enemies[i2]);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // When both earlier timers are done, done3Timer's 2000 ms ends
                                    // the shake and sets godsDone. Clearing first-phase sends the
                                    // next qualifying frame to the final branch.
                                    if (doneTimer.Done == true && done2Timer.Done == true)
                                    {
                                        done3Timer.Update(gameTime.ElapsedGameTime.Milliseconds);
                                        if (done3Timer.Done == true)
                                        {
                                            shaking = false;
                                            godsFirstPhaseDone = false;
                                            godsDone = true;
                                        }
                                    }
                                }
                                else if (godsDone == true)
                                {
                                    // Final branch: removes every enemy except flippers and
                                    // drills, including the god being iterated, so no talked-to
                                    // god remains to run it again. It then spawns the two hands
                                    // and boss4 at tile (38, 90).
                                    for (int i2 = 0; i2 < enemies.Length; i2++)
                                    {
                                        if (enemies[i2] != null)
                                        {
                                            if (enemies[i2].enemyType != EnemyType.Invisible_Flipper && enemies[i2].enemyType != EnemyType.Drill)
                                            {
                                                removeEnemyFromEnemies(enemies[i2]);
                                            }
                                        }
                                    }
                                    entityFactory.getAvailableEnemy(new Vector2(32, 92), "LeftHand", this);
                                    entityFactory.getAvailableEnemy(new Vector2(16, 83), "RightHand", this);
                                    boss4 = new Boss4(new Vector2(38 * Global.TileWidth, 90 * Global.TileHeight), new Vector2(0, 0), Color.White, boss4Texture, 0f, Vector2.One, SpriteEffects.None, 0.000001f, true, true, false, true, 0, 5000f, AnimationFactory.getAnimation("Boss4Armless"), CollisionType.Impassable, this);
                                    boss4.Visible = true;
                                    addEnemyToEnemies(boss4);
                                }
                            }
                        }
                    }
                }
            }
            // The transition advances last, so it draws over this frame's state.
            transition.Update(gameTime.ElapsedGameTime.Milliseconds);
        }

        /// <summary>
        /// Converts a tile into an entier that was created during the creation of factory,
        /// unlike the Load() functions that create them anew.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="newType"></param>
        public void convertTile(int x, int y, String newType)
        {
            // The old tile goes back to the factory's pool.
            if (tiles[x, y] != null)
                tiles[x, y].Visible = false;
            tiles[x, y] = null;
            // The factory supplies a pooled entity of the new type at this cell. Re-converting a
            // tile to its own type gives it a fresh state, which restoreWaterTile relies on.
            tiles[x, y] = entityFactory.getAvailableEntity(new Vector2(x, y), newType, this);
            // Copies the animation's source rectangle so the new tile draws correctly before it is
            // ever animated.
            tiles[x, y].SourceRectangle = tiles[x, y].CurrentAnimation.SourceRectangle;
        }

        /// <summary>
        /// Updates the positions, animation, and eventual isVisible flag
        /// of a tile.
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateTiles(GameTime gameTime)
        {
            //Update each tiles position, which will require a new SourceRect
            //since the tiles are being treated as one tileSheet.
            //Frameless Tiles (unless they are water) will have their source rect
            //static.
            Vector2 tileSize = new Vector2(Global.TileWidth, Global.TileHeight);
            //shift in terms of NORMAL tilesize.
            Vector2 shift = GameStateManagement.GraphicsProcessing.Camera.offSet;
            // Window of cells near the camera: the offset in whole tiles, made positive, plus 22
            // columns and 13 rows, clipped to the grid. For an offset of -10.5 tile widths,
            // columns 10 to 31 are visited.
            int leftColumnToUpdate = System.Math.Abs((int)(shift.X / Global.TileWidth));
            int rightColumnToUpdate = leftColumnToUpdate + 22;
            int topRowToUpdate = System.Math.Abs((int)(shift.Y / Global.TileHeight));
            int bottomRowToUpdate = topRowToUpdate + 13;
            if (leftColumnToUpdate < 0)
            {
                leftColumnToUpdate = 0; //such as when -2 % 3, need to prevent the subtractive
                //effects of spriteBatchAlignment
            }
            if (rightColumnToUpdate > Width)
            {
                rightColumnToUpdate = Width;
            }
            if (topRowToUpdate < 0)
            {
                topRowToUpdate = 0;
            }
            if (bottomRowToUpdate > Height)
            {
                bottomRowToUpdate = Height;
            }

            // Frozen water, meaning water made impassable, counts down its freeze timer across the
            // whole grid every frame, even off screen.
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (tiles[x, y].IsWater && tiles[x, y].collisionType == CollisionType.Impassable)
                    {
                        tiles[x, y].UpdateFreezeTimer(gameTime.ElapsedGameTime.Milliseconds);
                    }
                }
            }
            for (int rowUpdate = topRowToUpdate; rowUpdate < bottomRowToUpdate; rowUpdate++)
            {
                for (int colUpdate = leftColumnToUpdate; colUpdate < rightColumnToUpdate; colUpdate++)
                {
                    if (tiles[colUpdate, rowUpdate] != null)
                    {
                        if (tiles[colUpdate, rowUpdate].Visible)
                        {

                            Vector2 tilePosition = new Vector2(colUpdate, rowUpdate) * tileSize + GameStateManagement.GraphicsProcessing.Camera.offSet;
                            Entity tile = tiles[colUpdate, rowUpdate];
                            // Pixel limits: x between -300 and the screen width, y between -128
                            // and 800.
                            if (tilePosition.X > -300 && tilePosition.X < Global.screenWidth && tilePosition.Y > -128 && tilePosition.Y < 800)
                            {
                                // Only these six types are animated here. Their source rectangle
                                // follows the current frame's TextureLocation.
                                if (tiles[colUpdate, rowUpdate].Type == "302" || tiles[colUpdate, rowUpdate].Type == "303"
                || tiles[colUpdate, rowUpdate].Type == "335" || tiles[colUpdate, rowUpdate].Type == "405"
                || tiles[colUpdate, rowUpdate].Type == "406" || tiles[colUpdate, rowUpdate].Type == "437")
                                {
                                    tiles[colUpdate, rowUpdate].CurrentAnimation.Update(gameTime.ElapsedGameTime.Milliseconds);
                                    tiles[colUpdate, rowUpdate].SourceRectangle = tiles[colUpdate, rowUpdate].CurrentAnimation.FrameList[tiles[colUpdate, rowUpdate].CurrentAnimation.CurrentFrameIndex].TextureLocation;
                                }
                            }
                        }
                    }
                }
            }
        }//END UPDATETILES
        /// <summary>
        /// Updates each occupied slot. The slot is re-checked after Update because an enemy's own
        /// update may remove it. Enemies that fall below the grid are released, except the Boss3Eye
        /// type. Any enemy overlapping the player triggers the player's collision handling.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            for (int i = 0; i < enemies.Length; i++)
            {

                if (enemies[i] != null)
                {
                    enemies[i].Update(gameTime);
                    if (enemies[i] != null)
                    {

                        //check  bounds haven't fallen into death.
                        if (enemies[i].Position.Y > height * Global.TileHeight && enemies[i].enemyType != EnemyType.Boss3Eye)
                        {
                            entityFactory.makeInvisible(enemies[i]);
                            enemies[i] = null;
                        }
                        else
                        {

                            Rectangle enemyBounds = enemies[i].BoundingRectangle;

                            if (enemyBounds.Intersects(player.BoundingRectangle))
                            {
                                player.OnCollisionRedux(enemies[i], gameTime);
                            }
                        }
                        //Collision between entities possible if enemy
                        //not the player or a thrown enemy.
                        if (enemies[i] != null)
                        {
                            // Thrown, bouncing and flipper enemies test every other slot, and both
                            // sides get OnCollision. Two such enemies that overlap are therefore
                            // handled twice per frame, once from each side.
                            if (enemies[i].enemyState == EnemyState.Thrown || enemies[i].enemyState == EnemyState.Bounce
                                || enemies[i].enemyType == EnemyType.Invisible_Flipper)
                            {
                                for (int j = 0; j < enemies.Length; j++)
                                {
                                    if (enemies[i] != null && enemies[j] != null)
                                    {
                                        if (j != i)
                                        {
                                            Rectangle enemyBounds = enemies[j].BoundingRectangle;
                                            if (enemyBounds.Intersects(enemies[i].BoundingRectangle))
                                            {
                                                enemies[j].OnCollision(enemies[i]);
                                                enemies[i].OnCollision(enemies[j]);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (enemies[i].enemyType == EnemyType.Smoke && enemies[i].CurrentAnimation.CurrentFrameIndex == 3)
                            {
                                removeEnemyFromEnemies(enemies[i]);
                            }



                        }
                    }

                }
            }

        }

        private void OnPlayerCollision(Entity collidedWith)
        {

        }
        /// <summary>
        /// Called when the player has been killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This is null if the player was not killed by an
        /// enemy, such as when a player falls into a hole.
        /// </param>
        private void OnPlayerKilled(Entity killedBy)
        {
            // killedBy is null when the death was not caused by an enemy.
            Player.OnKilled(killedBy);
        }

        /// <summary>
        /// Layer depths from Global set the stacking, so the order of the calls here does not
        /// decide what appears on top.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(currentLayer, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, Global.backgroundLayer);
            DrawTiles(spriteBatch);
            Player.Draw(spriteBatch, shakeValue);


            // The dialogue box sits at x 650, or at x 200 in Level4Part7. The text shown is the
            // talker's line at the player's current dialogue index.
            if (Player.Talking == true && Player.Talker != null && stageName != "Level4Part7.TXT")
            {
                spriteBatch.Draw(dialogueBox, new Vector2(650, 120), null, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, Global.dialogueBoxLayer);
                spriteBatch.DrawString(gameFont, Player.Talker.Dialogue[Player.CurrentDialogueIndex], new Vector2(680, 150), Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, Global.dialogueLayer);
            }
            else if (Player.Talking == true && Player.Talker != null)
            {
                spriteBatch.Draw(dialogueBox, new Vector2(200, 120), null, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, Global.dialogueBoxLayer);
                spriteBatch.DrawString(gameFont, Player.Talker.Dialogue[Player.CurrentDialogueIndex], new Vector2(230, 150), Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, Global.dialogueLayer);
            }

            // One heart per life, stacked 70 pixels apart from (1100, 40). A count of zero or -1
            // draws none.
            for (int i = 0; i < Player.NumberOfHearts; i++)
            {
                spriteBatch.Draw(heartTexture, new Vector2(1100, 40 + (i * 70)), heartAnimation.SourceRectangle, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, Global.playerLayer);
            }
            if (stageName == "Level1BottomBossRoom.TXT")
            {
                boss1.Draw(spriteBatch, shakeValue);
            }
            transition.Draw(spriteBatch);
        }



        /// <summary>
        /// Uses the same camera window and pixel limits as UpdateTiles, except the top limit of
        /// -256. The shake offset is added to each tile. Every occupied enemy slot is then drawn,
        /// whether or not it is on screen.
        /// </summary>
        private void DrawTiles(SpriteBatch spriteBatch)
        {
            Vector2 tileSize = new Vector2(Global.TileWidth, Global.TileHeight);
            Vector2 shift = GameStateManagement.GraphicsProcessing.Camera.offSet;
            int leftColumnToUpdate = System.Math.Abs((int)(shift.X / Global.TileWidth));
            int rightColumnToUpdate = leftColumnToUpdate + 22;
            int topRowToUpdate = System.Math.Abs((int)(shift.Y / Global.TileHeight));
            int bottomRowToUpdate = topRowToUpdate + 13;
            if (leftColumnToUpdate < 0)
            {
                leftColumnToUpdate = 0; //such as when -2 % 3, need to prevent the subtractive
                //effects of spriteBatchAlignment
            }
            if (rightColumnToUpdate > Width)
            {
                rightColumnToUpdate = Width;
            }
            if (topRowToUpdate < 0)
            {
                topRowToUpdate = 0;
            }
            if (bottomRowToUpdate > Height)
            {
                bottomRowToUpdate = Height;
            }
            for (int rowUpdate = topRowToUpdate; rowUpdate < bottomRowToUpdate; rowUpdate++)
            {
                for (int colUpdate = leftColumnToUpdate; colUpdate < rightColumnToUpdate; colUpdate++)
                {
                    if (tiles[colUpdate, rowUpdate] != null)
                    {
                        if (tiles[colUpdate, rowUpdate].Visible)
                        {
                            Vector2 tilePosition = new Vector2(colUpdate, rowUpdate) * tileSize + GameStateManagement.GraphicsProcessing.Camera.offSet;
                            Entity tile = tiles[colUpdate, rowUpdate];
                            if (tilePosition.X > -300 && tilePosition.X < Global.screenWidth && tilePosition.Y > -256 && tilePosition.Y < 800)
                            {
                                // A non-White override colors all tiles alike while FlashAll
                                // cycles it.
                                if (color != Color.White)
                                {
                                    spriteBatch.Draw(tile.Texture, tilePosition + shakeValue, tile.SourceRectangle, color, tile.Rotation, tile.Origin, tile.Scale, tile.SpriteEffectsRef, Global.entityLayer);
                                }
                                else
                                {
                                    spriteBatch.Draw(tile.Texture, tilePosition + shakeValue, tile.SourceRectangle, tile.Color, tile.Rotation, tile.Origin, tile.Scale, tile.SpriteEffectsRef, Global.entityLayer);
                                }
                            }

                        }
                    }
                }//END FOR X
            }
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    enemies[i].Draw(spriteBatch, shakeValue);
                }
            }
        }//END function DrawTiles




        /// <summary>
        /// Searches from nextEnemySlot for the first null or invisible slot and stores the enemy
        /// there, making it visible. The search wraps to 0 when nextEnemySlot reaches MAX_ENEMIES -
        /// 1. If no free slot is found between the start and the end, nothing is stored and no
        /// error is raised.
        /// </summary>
        public void addEnemyToEnemies(Enemy bullet)
        {
            if (nextEnemySlot >= MAX_ENEMIES - 1)
                nextEnemySlot = 0;

            for (int i = nextEnemySlot; i < enemies.Length; i++)
            {
                if (enemies[i] == null)
                {
                    nextEnemySlot = i;
                    enemies[i] = bullet;
                    enemies[i].Visible = true;
                    return;
                }
                if (!enemies[i].Visible)
                {
                    nextEnemySlot = i;
                    enemies[i] = bullet;
                    enemies[i].Visible = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Matches by reference, releases the enemy to the factory, nulls its slot and stops at the
        /// first match.
        /// </summary>
        public void removeEnemyFromEnemies(Enemy enemy)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i] == enemy)
                    {
                        entityFactory.makeInvisible(enemy);
                        enemy = null;
                        enemies[i] = null;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Matches by Type string and clears every matching slot, not just the first.
        /// </summary>
        public void removeAllInstancesOf(String enemy)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i].Type == enemy)
                    {
                        entityFactory.makeInvisible(enemies[i]);
                        enemies[i] = null;
                    }
                }
            }
        }
        /// <summary>
        /// Like the version above, but each removed enemy leaves smoke at its position.
        /// </summary>
        public void removeAllInstancesOf(String enemy, Vector2 smokeSize)
        {
            // Smoke is spawned before the enemy is released, while its Position is still valid.
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i].Type == enemy)
                    {
                        enemies[i].spawnSmoke(enemies[i].Position, smokeSize);
                        entityFactory.makeInvisible(enemies[i]);
                        enemies[i] = null;
                    }
                }
            }
        }
        /// <summary>
        /// Checks between all enemies and another enemy all bounding rectangles for
        /// an overlap, indicating a likely collision.
        /// </summary>
        /// <param name="enemy">The enemy whose bounding rec we check.</param>
        public bool checkForCollisionBetween(Enemy enemy, EnemyType enemyType)
        {
            // A null enemy never collides. The enemy itself is skipped by reference, so only other
            // enemies of enemyType count.
            if (enemy == null)
            {
                return false;
            }
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i] != enemy && enemies[i].enemyType == enemyType)
                    {
                        if (enemies[i].BoundingRectangle.Intersects(enemy.BoundingRectangle))
                        {
                            return true;
                        }
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Returns the same reference if it still occupies a slot, otherwise null, so callers can
        /// use it as a membership test.
        /// </summary>
        public Enemy getEnemy(Enemy enemy)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i] == enemy)
                    {
                        return enemies[i];
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Fills toFreezeList with the connected water from (x, y) and restarts each tile's freeze
        /// timer, then empties the list for the next fill.
        /// </summary>
        public void refreezeEntities(int x, int y)
        {
            findSurroundingEntities(x, y);

            for (int i = 0; i < toFreezeList.Count; i++)
            {
                refreezeEntity(toFreezeList[i]);
            }
            toFreezeList = new List<Entity>();
        }
        /// <summary>
        /// Freezes the connected water from (x, y). For each found tile, the first enemy
        /// overlapping the one-tile area above it is frozen and pushed out by the intersection
        /// depth, at most one enemy per tile. The tiles are then made impassable, and the player is
        /// lifted clear of the first such area it overlaps.
        /// </summary>
        public void freezeSurroundingEntities(int x, int y)
        {
            findSurroundingEntities(x, y);
            for (int i = 0; i < toFreezeList.Count; i++)
            {
                for (int x2 = 0; x2 < enemies.Length; x2++)
                {
                    Rectangle thisOne = new Rectangle((int)toFreezeList[i].Position.X, (int)toFreezeList[i].Position.Y - Global.TileHeight, Global.TileWidth, Global.TileHeight);
                    if (enemies[x2] != null)
                    {
                        if (enemies[x2].BoundingRectangle.Intersects(thisOne))
                        {
                            freezeEnemy(enemies[x2]);

                            Vector2 info = thisOne.GetIntersectionDepth(enemies[x2].BoundingRectangle);
                            enemies[x2].Position = new Vector2(enemies[x2].Position.X + info.X, enemies[x2].Position.Y + info.Y);
                            break;
                        }
                    }
                }
            }
            for (int i = 0; i < toFreezeList.Count; i++)
            {
                freezeEntity(toFreezeList[i]);
            }

            for (int i = 0; i < toFreezeList.Count; i++)
            {

                Rectangle thisOne = new Rectangle((int)toFreezeList[i].Position.X, (int)toFreezeList[i].Position.Y - Global.TileHeight, Global.TileWidth, Global.TileHeight);
                if (player != null)
                {
                    if (player.BoundingRectangle.Intersects(thisOne))
                    {
                        Vector2 info = thisOne.GetIntersectionDepth(player.BoundingRectangle);

                        player.Position = new Vector2(player.Position.X, player.Position.Y - System.Math.Abs(info.Y));
                        break;
                    }
                }
            }
            if (toFreezeList.Count > 0)
            {
                // One sound per call, played only when at least one tile was found.
                ScreenManager.audioManager.PlaySound("Freeze");
            }
            toFreezeList = new List<Entity>();
        }
        /// <summary>
        /// Fill that marks visited cells with 1 in trackerArray and spreads to the four neighbours
        /// that are water. It indexes x ± 1 and y ± 1 without bounds checks, so it needs a start
        /// cell whose neighbours are all inside the array.
        /// </summary>
        public void findSurroundingEntitiesOld(int x, int y)
        {
            trackerArray[x, y] = 1;
            if (trackerArray[x + 1, y] != 1)
            {
                if (tiles[x + 1, y] != null)
                {
                    if (tiles[x + 1, y].IsWater)
                    {
                        findSurroundingEntitiesOld(x + 1, y);
                    }
                }
            }
            if (trackerArray[x - 1, y] != 1)
            {
                if (tiles[x - 1, y] != null)
                {
                    if (tiles[x - 1, y].IsWater)
                    {
                        findSurroundingEntitiesOld(x - 1, y);
                    }
                }
            }
            if (trackerArray[x, y + 1] != 1)
            {
                if (tiles[x, y + 1] != null)
                {
                    if (tiles[x, y + 1].IsWater)
                    {
                        findSurroundingEntitiesOld(x, y + 1);
                    }
                }
            }
            if (trackerArray[x, y - 1] != 1)
            {
                if (tiles[x, y - 1] != null)
                {
                    if (tiles[x, y - 1].IsWater)
                    {
                        findSurroundingEntitiesOld(x, y - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Recursive four-way fill. The start cell is always added, and the fill spreads into
        /// neighbours that are water and not yet in the list. For example, from (5, 5) with water
        /// at (6, 5) and (6, 6), the list becomes (5, 5), (6, 5), (6, 6). Only the left and upper
        /// neighbours are bounds-checked, so the right and lower neighbours of the start must lie
        /// inside the grid.
        /// </summary>
        public void findSurroundingEntities(int x, int y)
        {
            toFreezeList.Add(tiles[x, y]);
            if (!toFreezeList.Contains(tiles[x + 1, y]))
            {
                if (tiles[x + 1, y] != null)
                {
                    if (tiles[x + 1, y].IsWater)
                    {
                        findSurroundingEntities(x + 1, y);
                    }
                }
            }
            if (x - 1 >= 0)
            {
                if (!toFreezeList.Contains(tiles[x - 1, y]))
                {
                    if (tiles[x - 1, y] != null)
                    {
                        if (tiles[x - 1, y].IsWater)
                        {
                            findSurroundingEntities(x - 1, y);
                        }
                    }
                }
            }
            if (!toFreezeList.Contains(tiles[x, y + 1]))
            {
                if (tiles[x, y + 1] != null)
                {
                    if (tiles[x, y + 1].IsWater)
                    {
                        findSurroundingEntities(x, y + 1);
                    }
                }
            }
            if (y - 1 >= 0)
            {
                if (!toFreezeList.Contains(tiles[x, y - 1]))
                {
                    if (tiles[x, y - 1] != null)
                    {
                        if (tiles[x, y - 1].IsWater)
                        {
                            findSurroundingEntities(x, y - 1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Currently our freeze spawn will only freeze a surrounding enemy if its x-position
        /// is the same as the spawn.
        /// </summary>
        /// <param name="position"></param>
        public void freezeSurroundingEnemies(Vector2 position)
        {
            // Compares X exactly as floats, so only an enemy at the very same x is frozen.
            for (int x = 0; x < enemies.Length; x++)
            {
                if (enemies[x] != null)
                {
                    if (enemies[x].Position.X == position.X)
                    {
                        freezeEnemy(enemies[x]);
                    }
                }
            }
        }
        public void freezeEnemy(Enemy thing)
        {
            // Freezers and enemies already frozen are left alone. Any other enemy turns blue,
            // stops falling, deals no damage and plays the freeze sound.
            if (thing.enemyType != EnemyType.Freezer && thing.enemyState != EnemyState.Frozen)
            {
                thing.Color = Color.Blue;
                thing.GravityFactor = new Vector2(0, 0);
                thing.damage = 0;
                thing.enemyState = EnemyState.Frozen;
                ScreenManager.audioManager.PlaySound("Freeze");
            }



        }
        /// <summary>
        /// Special unfreezing used exclusively for water tiles and the wiped fire tile.
        /// </summary>
        /// <param name="thing"></param>
        public void unfreezeEntity(Entity thing)
        {
            // Undoes freezeEntity: passable again, with the animation reloaded from the tile's own
            // Type in place of the frozen one.
            thing.collisionType = CollisionType.Passable;
            thing.CurrentAnimation = AnimationFactory.getAnimation(thing.Type);
            thing.SourceRectangle = thing.CurrentAnimation.SourceRectangle;
        }
        public void unfreezeEnemy(Enemy thing)
        {
            // Restores fixed values: gravity (1, 1) and damage 1, whatever the enemy had before it
            // was frozen. An Ice enemy also restores the water tile beneath it and leaves its
            // slot.
            thing.Color = Color.White;
            thing.GravityFactor = new Vector2(1, 1);
            thing.damage = 1;
            thing.enemyState = EnemyState.Normal;
            if (thing.enemyType == EnemyType.Ice)
            {
                restoreWaterTile(thing.Position);
                removeEnemyFromEnemies(thing);
            }
        }
        public void restoreWaterTile(Vector2 position)
        {
            // The cast applies to the position, then integer division gives the cell, e.g. x = 2.5
            // tile widths gives column 2. Only the listed types are re-converted, which resets
            // them to a fresh unfrozen tile.
            int x = (int)position.X / Global.TileWidth;
            int y = (int)position.Y / Global.TileHeight;
            if (tiles[x, y].Type == "143" || tiles[x, y].Type == "44" || tiles[x, y].Type == "45" || tiles[x, y].Type == "302"
                || tiles[x, y].Type == "303" || tiles[x, y].Type == "335" || tiles[x, y].Type == "405" || tiles[x, y].Type == "406" || tiles[x, y].Type == "437")
            {
                convertTile(x, y, tiles[x, y].Type);
            }
        }
        /// <summary>
        /// ONLY makes a tile impassable (collides with nothing or just the player).
        /// Includes a logic for changing the animation.
        /// </summary>
        /// <param name="thing"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void freezeEntity(Entity thing, int x, int y)
        {
            // The null check is on thing, but the changes are made to tiles[x, y].
            if (thing != null)
            {
                tiles[x, y].collisionType = CollisionType.Impassable;
                tiles[x, y].CurrentAnimation = AnimationFactory.getAnimation("492");
                tiles[x, y].SourceRectangle = tiles[x, y].CurrentAnimation.SourceRectangle;
            }
        }
        /// <summary>
        /// ONLY makes a tile impassable (collides with nothing or just the player).
        /// Includes a logic for changing the animation.
        /// </summary>
        /// <param name="thing"></param>
        public void freezeEntity(Entity thing)
        {
            if (thing != null)
            {
                // If the player, or the enemy it holds, overlaps the tile, the player is moved
                // above it by its own height plus 80 pixels, marked grounded and stopped. A
                // grabbed enemy is re-seated 32 pixels right and 128 down from the player.
                if (thing.BoundingRectangle.Intersects(player.BoundingRectangle) || player.reallyIntersectsGrabbedCarriedEnemy(thing.BoundingRectangle))
                {
                    player.Position = new Vector2(player.Position.X, thing.Position.Y - player.BoundingRectangle.Height - 64 - 16);
                    player.IsOnSomething = true;
                    player.Direction = Vector2.Zero;
                    if (player.grabbedEnemy != null)
                    {
                        player.grabbedEnemy.Position = new Vector2(player.Position.X + 32, player.Position.Y + 128);
                    }
                }
                thing.collisionType = CollisionType.Impassable;
                thing.CurrentAnimation = AnimationFactory.getAnimation("492");
                thing.SourceRectangle = thing.CurrentAnimation.SourceRectangle;
            }
        }
        /// <summary>
        /// Resets the Freeze Timer on an entity, called when another entity
        /// comes into contact with it.
        /// </summary>
        /// <param name="thing"></param>
        public void refreezeEntity(Entity thing)
        {
            // Restarting the timer keeps the tile frozen for another full period.
            thing.freezeTimer.Reset();


        }
        /// <summary>
        /// Left IceSpawns specific to the water.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void blockSurroundingEntities(int x, int y)
        {
            // The Left fill marks cells with 2, then the whole largest-size grid is scanned to
            // block each marked cell. Clearing the marks during the scan prepares trackerArray for
            // the next fill.
            findSurroundingEntitiesLeft(x, y);
            // Scans the whole largest-map grid for the cells the fill marked 2 and clears each
            // mark after blocking the cell.
            for (int x2 = 0; x2 < Global.mapWidthHeight; x2++)
            {
                for (int y2 = 0; y2 < Global.mapWidthHeight; y2++)
                {
                    if (trackerArray[x2, y2] == 2)
                    {
                        blockEntity(x2, y2);
                        trackerArray[x2, y2] = 0;
                    }
                }
            }
        }
        public void blockEntity(int x, int y)
        {
            blockEntity(tiles[x, y], x, y);
        }
        /// <summary>
        /// Could mess around with some of these values
        /// to create the maze or akin style of water.
        /// </summary>
        /// <param name="thing"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void blockEntity(Entity thing, int x, int y)
        {
            // Hides the tile and drops both its collision and its water flag, so later fills and
            // the freeze-timer loop in UpdateTiles skip it.
            thing.collisionType = CollisionType.Passable;
            thing.Visible = false;
            thing.IsWater = false;
        }
        public void findSurroundingEntitiesLeft(int x, int y)
        {
            // Marks the cell with 2 and spreads only left and down, and only into water tiles of
            // the six listed types. Marks left by messWithWaterTiles stay set until a later
            // blockSurroundingEntities scan blocks them.
            trackerArray[x, y] = 2;
            if (trackerArray[x - 1, y] != 2)
            {
                if (tiles[x - 1, y] != null)
                {
                    if (tiles[x - 1, y].IsWater)
                    {
                        if (tiles[x - 1, y].Type == "302" || tiles[x - 1, y].Type == "303"
                            || tiles[x - 1, y].Type == "335" || tiles[x - 1, y].Type == "405"
                            || tiles[x - 1, y].Type == "406" || tiles[x - 1, y].Type == "437")
                        {

                            findSurroundingEntitiesLeft(x - 1, y);
                        }
                    }
                }
            }
            if (trackerArray[x, y + 1] != 2)
            {
                if (tiles[x, y + 1] != null)
                {
                    if (tiles[x, y + 1].IsWater)
                    {
                        if (tiles[x, y + 1].Type == "302" || tiles[x, y + 1].Type == "303"
                            || tiles[x, y + 1].Type == "335" || tiles[x, y + 1].Type == "405"
                            || tiles[x, y + 1].Type == "406" || tiles[x, y + 1].Type == "437")
                        {

                            findSurroundingEntitiesLeft(x, y + 1);
                        }
                    }
                }
            }
        }
        public void findSurroundingEntitiesRight(int x, int y)
        {
            // Mirror of the Left fill, spreading right and down and marking 2. Because it only
            // moves right or down, the recursion ends at the edge of the water.
            trackerArray[x, y] = 2;
            if (trackerArray[x + 1, y] != 1)
            {
                if (tiles[x + 1, y] != null)
                {
                    if (tiles[x + 1, y].IsWater)
                    {
                        if (tiles[x + 1, y].Type == "302" || tiles[x + 1, y].Type == "303"
                            || tiles[x + 1, y].Type == "335" || tiles[x + 1, y].Type == "405"
                            || tiles[x + 1, y].Type == "406" || tiles[x + 1, y].Type == "437")
                        {
                            findSurroundingEntitiesRight(x + 1, y);
                        }
                    }
                }
            }

            if (trackerArray[x, y + 1] != 1)
            {
                if (tiles[x, y + 1] != null)
                {
                    if (tiles[x, y + 1].IsWater)
                    {
                        if (tiles[x, y + 1].Type == "302" || tiles[x, y + 1].Type == "303"
                            || tiles[x, y + 1].Type == "335" || tiles[x, y + 1].Type == "405"
                            || tiles[x, y + 1].Type == "406" || tiles[x, y + 1].Type == "437")
                        {
                            findSurroundingEntitiesRight(x, y + 1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The spawn's pixel position gives the starting cell.
        /// </summary>
        public void messWithWaterTiles(Enemy spawn)
        {
            // The spawn's pixel position is divided into a grid cell. Only the two water-spawn
            // types start a fill, and any other type is ignored.
            int x = (int)(spawn.Position.X) / Global.TileWidth;
            int y = (int)(spawn.Position.Y) / Global.TileHeight;

            if (spawn.enemyType == EnemyType.Left_Water_Spawn)
            {
                findSurroundingEntitiesLeft(x, y);
            }
            else if (spawn.enemyType == EnemyType.Right_Water_Spawn)
            {
                findSurroundingEntitiesRight(x, y);
            }
        }
        /// <summary>
        /// Called at the completion of the boss level.
        /// </summary>
        public void unfreezeEverything()
        {
            // Empties the slots of Ice enemies, then passes every non-null tile to
            // restoreWaterTile, which re-converts only the listed water types.
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i].enemyType == EnemyType.Ice)
                    {
                        enemies[i] = null;
                    }
                }
            }
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    if (tiles[x, y] != null)
                    {
                        restoreWaterTile(new Vector2(x * Global.TileWidth, y * Global.TileHeight));
                    }
                }
            }
        }
        /// <summary>
        /// singular version
        /// </summary>
        /// <param name="color"></param>

        public void ChangeTiles(Color color)
        {
            // Recolors one tile per call: the first tile, scanning columns left to right and each
            // column from bottom to top, that differs in color and lies in its update region.
            // Repeated calls therefore finish column 0 before moving to column 1.
            for (int x = 0; x < width; x++)
            {
                for (int y = height - 1; y >= 0; y--) //tunnels fill from bottom to top
                {
                    if (tiles[x, y] != null)
                    {
                        if (tiles[x, y].Color != color)
                        {
                            if (tiles[x, y].isWithinUpdateRegion(tiles[x, y].Position))
                            {
                                tiles[x, y].Color = color;
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// OOP Help for Draw() if it draws unecessarily at the bottom of a level.
        /// </summary>
        /// <param name="color"></param>
        public void ChangeTilesAtOnce(Color color)
        {
            // Same scan as ChangeTiles, but recolors every qualifying tile in one call.
            for (int x = 0; x < width; x++)
            {
                for (int y = height - 1; y >= 0; y--) //tunnels fill from bottom to top
                {
                    if (tiles[x, y] != null)
                    {
                        if (tiles[x, y].Color != color)
                        {
                            if (tiles[x, y].isWithinUpdateRegion(tiles[x, y].Position))
                            {
                                tiles[x, y].Color = color;
                            }
                        }
                    }
                }
            }
        }
        public void FlashAll()
        {
            // Steps the override White, Red, Blue, Orange, Purple, Yellow and back to White. Any
            // other value is left unchanged.
            if (color == Color.White)
            {
                color = Color.Red;

            }
            else if (color == Color.Red)
            {
                color = Color.Blue;
            }
            else if (color == Color.Blue)
            {
                color = Color.Orange;
            }
            else if (color == Color.Orange)
            {
                color = Color.Purple;
            }
            else if (color == Color.Purple)
            {
                color = Color.Yellow;
            }
            else if (color == Color.Yellow)
            {
                color = Color.White;
            }
        }
        /// <summary>
        /// Sets each tile's own Color, which DrawTiles shows only while the color override is
        /// White.
        /// </summary>
        public void turnColor(Color color)
        {
            for (int i = 0; i < Height; i++)
            {
                for (int k = 0; k < Width; k++)
                {
                    if (tiles[k, i] != null)
                    {
                        tiles[k, i].Color = color;
                    }
                }
            }
        }//end of method
    }//end of class
}
