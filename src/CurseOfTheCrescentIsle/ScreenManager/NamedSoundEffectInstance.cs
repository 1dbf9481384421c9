using Microsoft.Xna.Framework.Audio;

namespace CurseOfTheCrescentIsle.ScreenManager
{
    /// <summary>
    /// A SoundEffectInstance wrapper that keeps track of the name of the sound that it's playing.
    /// </summary>
    public class NamedSoundEffectInstance
    {
        /// <summary>
        /// The name of the sound that this instance is playing.
        /// </summary>
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The SoundEffectInstance that is playing this sound.
        /// </summary>
        SoundEffectInstance instance;
        /// <summary>
        /// The setter swaps the wrapped instance without touching Name, so callers must keep the
        /// two in step themselves.
        /// </summary>
        public SoundEffectInstance Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        /// <summary>
        /// Creates a new NamedSoundEffectInstance that wraps the given sound effect instance and name.
        /// </summary>
        public NamedSoundEffectInstance(SoundEffectInstance instance, string name)
        {
            // Neither argument is checked; a null instance or name is stored as given.
            this.instance = instance;
            this.name = name;
        }
    }
}
