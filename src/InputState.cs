#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class 
    /// tracks both the current and previous state of the input devices, and implements 
    /// query methods to determine if inputs are newly pressed, released, or held.
    /// </summary>
    public class InputState
    {
        #region Fields

        /// <summary>
        /// One slot per PlayerIndex value One to Four; every array here is indexed by
        /// (int)PlayerIndex.
        /// </summary>
        public const int MaxInputs = 4;

        /// <summary>
        /// Static, so shared by every InputState; none is assigned in this class. ProceedText reads
        /// jumpCurrentKey.
        /// </summary>
        public static Keys pickupCurrentKey;
        public static Keys grabCurrentKey;
        public static Keys jumpCurrentKey;
        public static Keys openDoorCurrentKey;
        public static Keys moveLeftKey;
        public static Keys moveRightKey;
        public static Keys moveUpKey;
        public static Keys moveDownKey;

        /// <summary>
        /// readonly fixes only the array references; the elements are overwritten on every Update.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// Only ever set to true here; clearInputs leaves it alone.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new input state.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        public void clearInputs()
        {
            Array.Clear(CurrentGamePadStates, 0, MaxInputs);
            Array.Clear(CurrentKeyboardStates, 0, MaxInputs);
            Array.Clear(LastGamePadStates, 0, MaxInputs);
            Array.Clear(LastKeyboardStates, 0, MaxInputs);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {
            // Current is copied into Last before the new read, so the edge checks below compare
            // two consecutive Update calls. Update should therefore run once per frame, before
            // those checks.
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Keep track of whether a gamepad has ever been
                // connected, so we can detect if it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        public float LeftStickX()
        {
            // Reads slot 0, which is PlayerIndex.One; the value runs from -1 (left) to 1 (right).
            return CurrentGamePadStates[0].ThumbSticks.Left.X * 1;
        }

        /// <summary>
        /// A press counts as new only when the key is down now and was up at the previous Update,
        /// so a held key reports once. With no controlling player, One to Four are tried in order
        /// and the first match sets playerIndex; if none matches, playerIndex is left as Four.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer,
                                            out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Same edge rule and player order as IsNewKeyPress, for gamepad buttons.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer,
                                                     out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                // Accept input from any player.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Checks for a "menu select" input action.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a player input
        /// is detected, the output playerIndex reports which player it was.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            // Checks stop at the first match, so playerIndex names the player of the first input
            // that fired, tried in the order Space, Enter, A, Start.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Returns the keys currently held by the controlling player,
        /// or null when no player is specified.
        /// </summary>
        public Keys[] IsMenuKeyPress(PlayerIndex? controllingPlayer,
                                     out PlayerIndex playerIndex)
        {
            // Returns every key held this frame, not only new presses, so a held key appears on
            // each call.
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return CurrentKeyboardStates[i].GetPressedKeys();
            }

            playerIndex = PlayerIndex.One;
            return null;
        }

        /// <summary>
        /// These overloads scan all four slots and report no player; they back ProceedText,
        /// BackupText and SkipText.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewButtonPress(button, (PlayerIndex)i))
                    return true;
            }

            return false;
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex playerIndex)
        {
            return CurrentGamePadStates[(int)playerIndex].IsButtonDown(button) &&
                   LastGamePadStates[(int)playerIndex].IsButtonUp(button);
        }

        public bool IsNewKeyPress(Keys key)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewKeyPress(key, (PlayerIndex)i))
                    return true;
            }

            return false;
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex playerIndex)
        {
            return CurrentKeyboardStates[(int)playerIndex].IsKeyDown(key) &&
                   LastKeyboardStates[(int)playerIndex].IsKeyUp(key);
        }


        /// <summary>
        /// Checks for a "menu cancel" input action.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a player input
        /// is detected, the output playerIndex reports which player it was.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Checks for a "menu up" input action.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // DPadLeft also counts as up, and DPadRight as down in IsMenuDown, so the horizontal
            // pad directions also step through the list.
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Checks for a "menu down" input action.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "menu next" input action.
        /// </summary>
        public bool ProceedText
        {
            get
            {
                // The keyboard key is the rebindable jumpCurrentKey; X and A are accepted from any
                // of the four pads.
                return IsNewKeyPress(jumpCurrentKey) ||
                       IsNewButtonPress(Buttons.X) ||
                       IsNewButtonPress(Buttons.A);
            }
        }

        public bool BackupText
        {
            get
            {
                // Keys.Back is Backspace.
                return IsNewKeyPress(Keys.Back) ||
                    IsNewButtonPress(Buttons.B);
            }
        }

        public bool SkipText
        {
            get
            {
                // Enter also counts for IsMenuSelect, and Start for IsMenuSelect and IsPauseGame,
                // so one press can satisfy several checks in the same frame.
                return IsNewKeyPress(Keys.Enter) ||
                    IsNewButtonPress(Buttons.Start);
            }
        }

        /// <summary>
        /// Checks for a "pause the game" input action.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a player input
        /// is detected, the output playerIndex reports which player it was.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // Escape and Back are the same inputs IsMenuCancel accepts.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Level checks on the current state only, so these stay true for every frame the input is
        /// held.
        /// </summary>
        public bool IsKeyDown(Keys key, PlayerIndex playerIndex)
        {
            return CurrentKeyboardStates[(int)playerIndex].IsKeyDown(key);
        }

        public bool IsButtonDown(Buttons button, PlayerIndex playerIndex)
        {
            return CurrentGamePadStates[(int)playerIndex].IsButtonDown(button);
        }

        /// <summary>
        /// Takes a point on an axis-aligned disk (from (-1, -1) to (1, 1)) and
        /// gives back the corresponding point on an axis-aligned square.
        /// In: Point on a rotated disk ("rotated" - not the same as "centered at the origin")
        /// Out: The analogous position on a square of the same size rotated with the disk
        /// </summary>
        public static Vector2 CircleToSquare(Vector2 point)
        {
            return CircleToSquare(point, 0);
        }

        /// <summary>
        /// Takes a point on an axis-aligned disk (from (-1, -1) to (1, 1)) and
        /// gives back the corresponding point on an axis-aligned square. The
        /// point can be lerped to push it outwards (using innerRoundness).
        /// In: Point on a rotated disk ("rotated" - not the same as "centered at the origin")
        /// Out: The analogous position on a square of the same size rotated with the disk
        /// </summary>
        public static Vector2 CircleToSquare(Vector2 point, double innerRoundness)
        {
            // "Push" the point out from the center until it hits the square.

            // 0 through 2 pi, starting at the far left, radians
            double angleRadians = Math.Atan2(point.Y, point.X) + MathHelper.Pi;

            // Adding Pi above moves Atan2's range from [-Pi, Pi] to [0, 2Pi], so each branch below
            // is a quarter turn measured from the negative X axis. Dividing by the cosine or sine
            // scales the point so that a point on the unit circle lands on the square's edge:
            // (0.7071, 0.7071) becomes (1, 1).
            Vector2 location;

            // The radius of the unit circle is 1, so all shifting
            // is done based on x/1 and 1/x.
            // Dividing by cos or sin of the angle stretches the point
            // along its ray from the center out to the edge of the square.
            if (angleRadians <= MathHelper.Pi * 1.0 / 4.0 ||
                angleRadians > MathHelper.Pi * 7.0 / 4.0)
            {
                location = point * (float)(1.0 / Math.Cos(angleRadians));
            }
            else if (angleRadians > MathHelper.Pi * 1.0 / 4.0 &&
                     angleRadians <= MathHelper.Pi * 3.0 / 4.0)
            {
                location = point * (float)(1.0 / Math.Sin(angleRadians));
            }
            else if (angleRadians > MathHelper.Pi * 3.0 / 4.0 &&
                     angleRadians <= MathHelper.Pi * 5.0 / 4.0)
            {
                location = point * (float)(-1.0 / Math.Cos(angleRadians));
            }
            else if (angleRadians > MathHelper.Pi * 5.0 / 4.0 &&
                     angleRadians <= MathHelper.Pi * 7.0 / 4.0)
            {
                location = point * (float)(-1.0 / Math.Sin(angleRadians));
            }
            else
            {
                // Reached only when the angle is NaN, i.e. when a coordinate of point is NaN,
                // since NaN fails every comparison above.
                throw new InvalidOperationException("Invalid angle...?");
            }

            // Zero gives the full square mapping; the origin maps to itself either way.
            if (innerRoundness == 0)
            {
                return location;
            }

            float lengthX = point.Length();
            // The blend weight is length^innerRoundness: 1 on the circle's edge, smaller toward
            // the center. Length 0.5 with innerRoundness 2 gives 0.25, so the result lies a
            // quarter of the way from point to its square position.
            float lerpPower = (float)Math.Pow(lengthX, innerRoundness);

            return Vector2.Lerp(point, location, lerpPower);
        }

        #endregion
    }
}
