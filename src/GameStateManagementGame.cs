using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace GameStateManagement
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameStateManagementGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Owns the device, screen manager and gamer services for the whole run.
        /// </summary>
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        GamerServicesComponent gamerServices;

        public GameStateManagementGame()
        {
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);

            //Set up game resolution
            graphics.PreferredBackBufferWidth = Global.screenWidth;
            graphics.PreferredBackBufferHeight = Global.screenHeight;

            // Create the screen manager component.
            screenManager = new ScreenManager(this);
            // Added as a component so base.Update and base.Draw drive the screens.
            Components.Add(screenManager);

            // Initialize the gamer services component.
            gamerServices = new GamerServicesComponent(this);
            // Gamer services is initialized and updated by hand, not through Components.
            gamerServices.Initialize();

            // Activate the first screens.
            LoadingScreen.Load(screenManager, true, null, new BackgroundScreen(), new MainMenuScreen());
        }

        /// <summary>
        /// Screens update first in base.Update, then gamer services.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Update gamer services
            gamerServices.Update(gameTime);
        }


        protected override void Draw(GameTime gameTime)
        {
            // Cleared each frame before the screens draw over it.
            graphics.GraphicsDevice.Clear(Color.Black);

            // The real drawing happens inside the screen manager component.
            base.Draw(gameTime);
        }
    }
} //end of namespace
