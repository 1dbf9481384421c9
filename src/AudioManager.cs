using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using CurseOfTheCrescentIsle.ScreenManager;

namespace GameStateManagement
{
    /// <summary>
    /// Loads the game's sound effects by name from one content folder and keeps track of every
    /// instance it plays, so that the game can ask whether a sound is still playing and stop,
    /// pause or unpause all of them at once.
    /// </summary>
    public class AudioManager
    {
        #region Fields

        ContentManager content;

        /// <summary>
        /// The loaded sounds, by the name given to LoadSound.
        /// </summary>
        Dictionary<string, SoundEffect> sounds = new Dictionary<string, SoundEffect>();

        /// <summary>
        /// Instances started by PlaySound that have not been stopped yet.
        /// </summary>
        List<NamedSoundEffectInstance> playingSounds = new List<NamedSoundEffectInstance>();

        #endregion

        #region Initialization

        /// <summary>
        /// Creates a manager that loads its sounds from the given content folder.
        /// </summary>
        public AudioManager(Game game, string contentFolder)
        {
            content = new ContentManager(game.Services, contentFolder);
        }

        /// <summary>
        /// Loads a sound from the content folder under its own name.
        /// </summary>
        public void LoadSound(string name)
        {
            sounds[name] = content.Load<SoundEffect>(name);
        }

        #endregion

        #region Playing

        public void PlaySound(string name)
        {
            PlaySound(name, 1f, 0f, 0f, false);
        }

        public void PlaySound(string name, float volume)
        {
            PlaySound(name, volume, 0f, 0f, false);
        }

        /// <summary>
        /// Plays a loaded sound as a new tracked instance.
        /// </summary>
        public void PlaySound(string name, float volume, float pitch, float pan, bool loop)
        {
            // Instances that have ended are released before a new one is tracked.
            playingSounds.RemoveAll(delegate(NamedSoundEffectInstance sound)
            {
                if (sound.Instance.State != SoundState.Stopped)
                    return false;
                sound.Instance.Dispose();
                return true;
            });

            SoundEffectInstance instance = sounds[name].CreateInstance();
            instance.Volume = volume;
            instance.Pitch = pitch;
            instance.Pan = pan;
            instance.IsLooped = loop;
            instance.Play();

            playingSounds.Add(new NamedSoundEffectInstance(instance, name));
        }

        /// <summary>
        /// True while an instance of the named sound is playing or paused.
        /// </summary>
        public bool IsSoundActive(string name)
        {
            foreach (NamedSoundEffectInstance sound in playingSounds)
            {
                if (sound.Name == name && sound.Instance.State != SoundState.Stopped)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stops every tracked sound, paused ones included.
        /// </summary>
        public void StopAllSounds()
        {
            foreach (NamedSoundEffectInstance sound in playingSounds)
            {
                sound.Instance.Stop();
                sound.Instance.Dispose();
            }

            playingSounds.Clear();
        }

        public void PauseAllSounds()
        {
            foreach (NamedSoundEffectInstance sound in playingSounds)
            {
                if (sound.Instance.State == SoundState.Playing)
                    sound.Instance.Pause();
            }
        }

        public void UnpauseAllSounds()
        {
            foreach (NamedSoundEffectInstance sound in playingSounds)
            {
                if (sound.Instance.State == SoundState.Paused)
                    sound.Instance.Resume();
            }
        }

        #endregion
    }
}
