/*
 * Checks that the menu's music source carries over to the game scene, where it is set back to 0.7
 * volume, looped and playing.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MusicTests
    {
        [Fact]
        public void MusicTogglerPlaysTheMusicLoopedOnOneSourceThatOutlivesTheScene()
        {
            Play.Start(Play.Menu);
            var music = Play.Find<AudioSource>();
            music.volume = 0f;

            Play.Start(Play.Game);

            Assert.Same(music, Play.Find<AudioSource>());
            Assert.Equal("music", music.clip.name);
            Assert.Equal(0.7f, music.volume);
            Assert.True(music.loop && music.isPlaying);
        }
    }
}
