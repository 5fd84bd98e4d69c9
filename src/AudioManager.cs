/*
 * A single shared component loads sound effects and one music track through the game's content
 * pipeline and controls their playback, volume and pausing for the rest of the game. Initialize
 * must run first, because every static member goes through the instance it creates. Sound effects
 * live in a dictionary of reusable playback instances keyed by name. Music goes through the
 * platform MediaPlayer, and a state-change handler restarts it whenever it stops, unless StopMusic
 * has set a flag. Game rules held by the game manager decide whether sound and music may play.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.Tracing;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace AlsaNor {
    class AudioManager : GameComponent {
        /// <summary>
        /// The singleton set by Initialize; it stays null until then, so calls made earlier fail.
        /// </summary>
        static AudioManager instance = null;
        /// <summary>
        /// A prefix joined to each sound name in LoadSound; LoadSong does not use it.
        /// </summary>
        static readonly string contentRoot = v.bpr (6636);
        /// <summary>
        /// The song most recently loaded by LoadSong; PlayMusic and PlaySong always play this one.
        /// </summary>
        static Song song;
        Dictionary<string, SoundEffectInstance> sounds;
        Dictionary<string, Song> songs;
        static Game game;
        const int TrackCount = 3;
        static int trackIndex = 0;
        /// <summary>
        /// Set only by StopMusic and cleared by PlayMusic and PlaySong, so the auto-restart in
        /// OnMediaStateChanged skips a deliberate stop.
        /// </summary>
        static bool musicStopped = false;

        internal static AudioManager Instance {
            get { return instance; }
        }

        AudioManager (Game game): base (game) {}

        internal static void Initialize (Game caGame) {
            game = caGame;

            instance = new AudioManager (game) {
                sounds = new Dictionary<string, SoundEffectInstance> (),
                songs = new Dictionary<string, Song> ()
            };
            trackIndex = 0;
            // Adding the component to the game lets it be disposed along with the game, through
            // the Dispose override below.
            game.Components.Add (instance);
            MediaPlayer.MediaStateChanged += AudioManager.OnMediaStateChanged;
        }

        internal static void LoadSound (string caName, string caPath) {
            try {
                // The content is loaded under the prefixed name but stored under caPath, so
                // callers look a sound up by caPath.
                var sound = instance.Game.Content.Load <SoundEffect> (contentRoot + caName);
                var se = sound.CreateInstance ();
                // With a duplicate caPath the first instance is kept and the newly created one is
                // discarded; any load error is logged and swallowed, and that sound is then simply
                // missing.
                if (instance.sounds.ContainsKey (caPath) == false) {
                    instance.sounds.Add (caPath, se);
                }
            } catch (Exception ex) {
                Trace.WriteLine ("Exception in LoadSound (" + caName + "), (" + caPath + "): " + ex.Message);
            }
        }

        internal static void LoadSong (string caName, string caPath) {
            // Loads without the content prefix and without a try block, so a missing asset throws
            // to the caller; a repeated caPath replaces the earlier entry.
            song = instance.Game.Content.Load <Song> (caName);
            instance.songs [caPath] = song;
        }

        internal static void LoadAllSounds () {
            // The asset listing supplies the names; each name minus its extension is used as both
            // the content name and the dictionary key.
            var fileList = Game.Activity.Assets.List ("Content/Sound");
            LoadSong (v.bpr (6529), v.bpr (6566));
            // The extension check is a case-sensitive substring test, so a file ending in ".WAV"
            // is skipped.
            IEnumerable <string> results = from n in fileList where Path.GetExtension (n).Contains (".wav") select n;
            foreach (string filePath in results) {
                var sndName = Path.GetFileNameWithoutExtension (filePath);
                LoadSound (sndName, sndName);
            }
        }

        internal SoundEffectInstance this [string soundName] {
            get {
                // Returns null rather than throwing when the name was never loaded.
                return instance.sounds.ContainsKey (soundName) == true ? instance.sounds [soundName] : null;
            }
        }

        internal static void PlaySound (string caName) {
            if (IsMuted ()) return;
            if (MediaPlayer.GameHasControl == false) return;
            try {
                if (instance.sounds.ContainsKey (caName) == true) {
                    // A sound that is already playing is stopped first, so the next Play restarts
                    // it from the beginning instead of being ignored.
                    if (instance.sounds [caName].State == SoundState.Playing)
                        instance.sounds [caName].Stop ();
                    // MasterVolume is global across all sound effects, so this level applies to
                    // every effect and lasts until another Apply call changes it.
                    ApplySoundVolume ();
                    instance.sounds [caName].Play ();
                }
            } catch (Exception ex) {
                Trace.WriteLine (EventLevel.Error, "Exception thrown playing " + ex.ToString () + " " + caName);
            }
        }

        internal static void PlaySecondarySound (string caSoundName) {
            // Unlike PlaySound, this path does not check IsMuted; it only needs the game to have
            // control of the media player.
            if (MediaPlayer.GameHasControl == false) return;
            try {
                if (instance.sounds.ContainsKey (caSoundName) == true) {
                    if (instance.sounds [caSoundName].State == SoundState.Playing)
                        instance.sounds [caSoundName].Stop ();
                    ApplySecondaryVolume ();
                    instance.sounds [caSoundName].Play ();
                }
            } catch (Exception ex) {
                Trace.WriteLine (EventLevel.Error, "Exception thrown playing " + ex.ToString () + " " + caSoundName);
            }
        }

        internal static void StopSound (string caName) {
            if (instance.sounds.ContainsKey (caName) == true) {
                instance.sounds [caName].Stop ();
            }
        }

        internal static void StopAllSounds () {
            foreach (SoundEffectInstance sei in instance.sounds.Values) {
                if (sei.State != SoundState.Stopped)
                    sei.Stop ();
            }
        }

        internal static void ToggleSounds (bool caToggle) {
            // Passing true resumes only paused instances; passing false pauses only playing ones,
            // and stopped instances are never touched.
            SoundState state = caToggle == true ? SoundState.Paused : SoundState.Playing;
            foreach (SoundEffectInstance sei in instance.sounds.Values) {
                if (sei.State == state) {
                    if (caToggle == true)
                        sei.Resume ();
                    else
                        sei.Pause ();
                }
            }
        }

        internal static bool IsSoundPlaying () {
            bool bPlay = false;
            foreach (SoundEffectInstance sei in instance.sounds.Values) {
                if (sei.State == SoundState.Playing) {
                    bPlay = true;
                    break;
                }
            }
            return bPlay;
        }

        /// <summary>
        /// Restarts music whenever playback stops. It does nothing when another app owns the media
        /// player or StopMusic has set musicStopped, so an explicit stop is not undone.
        /// </summary>
        static void OnMediaStateChanged (object caSender, EventArgs caEventArgs) {
            MediaState ms = MediaPlayer.State;

            // Only the stopped state triggers a restart; a pause (ToggleMusic) stays paused.
            if (ms != MediaState.Stopped) return;
            if (MediaPlayer.GameHasControl == false) return;
            if (musicStopped == true) return;

            AudioManager.PlayMusic ();
        }

        internal static void PlayMusic () {
            // The flag is cleared before the rule check, so a call with music disabled still
            // allows later auto-restarts.
            musicStopped = false;
            if (AlsaNor.gameManager == null || AlsaNor.gameManager.IsRuleEnabled(RULES.MSC) == false) return;
            try { MediaPlayer.Play (song); } catch (Exception) {}

            // Cycles 0, 1, 2, 0: from trackIndex 2 the next value, 3, reaches TrackCount and wraps
            // to 0.
            trackIndex = trackIndex + 1 >= TrackCount ? 0 : trackIndex + 1;
        }

        internal static void PlaySong (string caName) {
            musicStopped = false;
            if (AlsaNor.gameManager.IsRuleEnabled(RULES.MSC) == false) return;
            // Playback depends on the name being in songs (LoadSong keys it by its second
            // argument), yet it is the single loaded song that gets played.
            if (instance.songs.ContainsKey (caName)) {
                // Stopping first makes a repeated call restart the song from the beginning.
                if (MediaPlayer.State != MediaState.Stopped)
                    MediaPlayer.Stop ();
                ApplyMusicVolume ();

                try {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play (song);
                } catch (Exception ex) {
                    Trace.WriteLine (EventLevel.Error, "Exception thrown playing " + ex.ToString ());
                }
            }
            trackIndex = 1;
        }

        /// <summary>
        /// A voice clip named after the Sounds value.
        /// </summary>
        internal static void PlaySecondarySound (Sounds caSound) {
            PlaySecondarySound (caSound.ToString ());
        }

        /// <summary>
        /// A song named after the Musics value.
        /// </summary>
        internal static void PlaySong (Musics caMusic) {
            PlaySong (caMusic.ToString ());
        }

        internal static bool IsMuted () {
            // Sound counts as muted whenever the SOUNDON rule is off.
            return AlsaNor.gameManager.IsRuleEnabled (RULES.SOUNDON) == false;
        }

        internal static MediaState GetMusicState () {
            return MediaPlayer.State;
        }

        internal static void ToggleMusic (bool caToggle) {
            // A resume happens only when caToggle is true and the MSC rule is on; any other
            // combination pauses.
            if (caToggle == true && AlsaNor.gameManager.IsRuleEnabled(RULES.MSC) == true) MediaPlayer.Resume ();
            else MediaPlayer.Pause ();
        }

        internal static void StopMusic () {
            // The flag is set only when something was actually paused or playing, so calling this
            // while already stopped leaves musicStopped unchanged.
            if (MediaPlayer.State == MediaState.Paused || MediaPlayer.State == MediaState.Playing) {
                try { MediaPlayer.Stop (); } catch (Exception) {}
                musicStopped = true;
            }
        }

        internal static void ApplyMusicVolume () {
            // The attenuation is the base-101 log of volume plus one. Volume 0 gives 0, clamped to
            // 0.0001, which sets the player to 0.9999. Volume 9 gives about 0.499, which sets
            // about 0.501. Volume 100 gives 1, which sets 0.
            var attenuation = Math.Log ((AlsaNor.musicVolume + 1.0f)) / Math.Log (101);
            MediaPlayer.Volume = 1 - MathHelper.Clamp ((float) attenuation, 0.0001f, 1f);
        }

        internal static void ApplySoundVolume () {
            var attenuation = Math.Log ((AlsaNor.soundVolume + 1.0f)) / Math.Log (101);
            SoundEffect.MasterVolume = 1 - MathHelper.Clamp ((float) attenuation, 0.0001f, 1f);
        }

        internal static void ApplySecondaryVolume () {
            var attenuation = Math.Log ((AlsaNor.secondaryVolume + 1.0f)) / Math.Log (101);
            // This writes the same global MasterVolume as ApplySoundVolume, so whichever of the
            // two ran last sets the level.
            SoundEffect.MasterVolume = 1 - MathHelper.Clamp ((float) attenuation, 0.0001f, 1f);
        }

        protected override void Dispose (bool disposing) {
            // Music is stopped before the cleanup, so musicStopped keeps the state handler from
            // restarting it.
            StopMusic ();
            try {
                if (disposing) {
                    // Each instance is stopped before it is disposed; the collections are then
                    // nulled, so any use of them after disposal throws.
                    foreach (var sound in sounds.Values) {
                        sound.Stop ();
                        sound.Dispose ();
                    }
                    sounds.Clear ();
                    sounds = null;
                    foreach (var song in songs.Values) {
                        song.Dispose ();
                    }
                    songs.Clear ();
                    songs = null;
                }
            } finally {
                // Runs in finally so that the base component is disposed even if a sound or song
                // throws during cleanup.
                base.Dispose (disposing);
            }
        }
    }
}
