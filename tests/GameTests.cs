/*
 * Drives whole matches in the game scene and checks what the scene shows at each stage: lobby
 * slots and countdown, the ball's drop, the match clock, the end screen and its winner, the sounds
 * and the turning background. StartMatch and Join are shared with the player tests, which need a
 * running match with players already on the ring. Most checks find scene objects by name, so
 * renaming an object in the scene breaks them. Host.Run turns seconds into 0.02 s frames, so 7.6 s
 * is 380 frames.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>Loads the game scene, joins players one a frame and waits for the drop.</summary>
    public static PlayerController[] StartMatch(int count)
    {
        Host.Load(1);
        Join(count);
        // 7.6 s is the time the lobby test measures from the second join until the match has begun
        // and the ball has appeared.
        Host.Run(7.6f);
        // Index 0 is the one the game calls player 1: the ball's lastPlayer becomes 1 after
        // players[0] catches it.
        return Scenes.players.Select(input => input.GetComponent<PlayerController>()).ToArray();
    }

    public static void Join(int count)
    {
        for (int i = 0; i < count; i++) Program.Join();
    }

    /// <summary>
    /// Throws if no object has that name, because Host.Find dereferences the search result.
    /// </summary>
    static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

    [Fact]
    public void LobbyFillsSlotsCountsDownAndDropsTheBall()
    {
        Host.Load(1);
        // With one player in, his slot and the second empty placeholder show, and the countdown
        // stays blank.
        Program.Join();
        Assert.True(Host.Find("Slot1").activeSelf);
        Assert.False(Host.Find("Slot2").activeSelf);
        Assert.False(Host.Find("EmptySlot1").activeSelf);
        Assert.True(Host.Find("EmptySlot2").activeSelf);
        Assert.Equal("", Text("Countdown"));
        string music = Host.Output(() =>
        {
            // The second join starts the music at once and the countdown, which reads 4 after 1.1
            // s.
            Scenes.Join();
            Host.Run(1.1f);
        });
        Assert.Equal("plays GameMusic" + Environment.NewLine, music);
        Assert.Equal("4", Text("Countdown"));

        // At 5.1 s after the second join, input managing is off and the hub is shrunk to nothing,
        // so a further join must not add a third player.
        Host.Run(4);
        Assert.False(Host.Find("InputManager").activeSelf);
        Assert.Equal(Vector3.zero, Host.Find("Hub").transform.localScale);
        Scenes.Join();
        Assert.Equal(2, Scenes.players.Count);
        Assert.False(Host.Find("Ball").activeSelf);

        // At 7.6 s the match begins: health shows, the ball turns active in its BallAppear state
        // and the hub is hidden.
        Host.Run(2.5f);
        Assert.True(Object.FindObjectOfType<ManageMatchs>().gameBegin);
        Assert.True(Host.Find("Health").activeSelf);
        Assert.True(Host.Find("Ball").activeSelf);
        Assert.Equal("BallAppear", Host.Find("Ball").GetComponent<Animator>().state);
        Assert.False(Host.Find("Hub").activeSelf);
    }

    [Fact]
    public void MatchClockCountsDownThenEndsAndEnterReplays()
    {
        Host.Load(1);
        ManageMatchs match = Object.FindObjectOfType<ManageMatchs>();
        // A 3 s match, set before the match starts so the clock counts down from it.
        match.musicTime = 3;
        Join(2);
        Host.Run(7.6f);
        Assert.Equal("3 s", Text("Counter"));
        Host.Run(1);
        Assert.Equal("2 s", Text("Counter"));
        // 2.1 s more passes the 3 s mark: the ball is taken away and the end screen shown.
        Host.Run(2.1f);
        Assert.Equal("0 s", Text("Counter"));
        Assert.False(Host.Find("Ball").activeSelf);
        Assert.True(Host.Find("EndOfGame").activeSelf);
        // Enter after the end leaves for player selection. Assert.False on match holds because a
        // destroyed Unity object compares as false.
        Host.Key("enter");
        Engine.Frame();
        Assert.False(match);
        Assert.True(Object.FindObjectOfType<SelectPlayer>());
    }

    [Fact]
    public void RestartAndQuitAreRefusedBeforeTheEnd()
    {
        StartMatch(2);
        ManageMatchs match = Object.FindObjectOfType<ManageMatchs>();
        // During play Enter and Escape must both do nothing, so the match object survives.
        Host.Key("enter");
        Host.Key("escape");
        Engine.Frame();
        Assert.True(match);
        // With counter at musicTime the match ends on the next frame, and Escape is accepted after
        // that.
        match.counter = match.musicTime;
        Engine.Frame();
        Host.Key("escape");
        Engine.Frame();
        Assert.True(Object.FindObjectOfType<Script>());
    }

    [Fact]
    public void PanelsShowTheirPlayersLivesAndPointsAndTheEndNamesTheWinner()
    {
        PlayerController[] players = StartMatch(2);
        // Player 2 drops to one life and panel 1 gets 2 points before the frame that redraws them.
        players[1].lifePoints = 1;
        Host.Find("Panel1").GetComponent<LifePointsCount>().Points = 2;
        Engine.Frame();
        // With two players only the first two panels show: a shown panel is scaled (1, 1, 0) and a
        // hidden one to zero.
        Assert.Equal(new Vector3(1, 1, 0), Host.Find("Panel2").transform.localScale);
        Assert.Equal(Vector3.zero, Host.Find("Panel3").transform.localScale);
        // Pip2.0 to Pip2.2 are player 2's life pips, and one life lights only the first.
        Assert.Equal(new[] { "PointOn", "PointOff", "PointOff" }, new[] { 0, 1, 2 }.Select(i => Host.Find("Pip2." + i).GetComponent<Image>().overrideSprite.name));
        Assert.Equal("2", Text("Points1"));
        // Pushing counter to 91 runs the clock out, and two frames later the end screen names the
        // panel with the most points.
        Object.FindObjectOfType<ManageMatchs>().counter = 91;
        Host.Run(0.04f);
        Assert.Equal("Player 1 win !", Text("Winner"));
    }

    [Theory]
    [InlineData("Draw !", 0, 0, 0)]
    [InlineData("Draw !", 2, 2, 1)]
    [InlineData("Player 3 win !", 2, 2, 3)]
    public void TheEndNamesOneBestScoreElseADraw(string expected, int first, int second, int third)
    {
        Host.Load(1);
        // Traced: 2, 2, 1 has a shared top score of 2, so a draw; 2, 2, 3 has a single top of 3,
        // so player 3 wins; all zeros is a draw.
        int[] points = { first, second, third, 0 };
        for (int i = 0; i < 4; i++) Host.Find("Panel" + (i + 1)).GetComponent<LifePointsCount>().Points = points[i];
        // No players join here: the points go straight onto the panels, and activating EndOfGame
        // alone brings up the winner text.
        Host.Find("EndOfGame").SetActive(true);
        Host.Run(0.04f);
        Assert.Equal(expected, Text("Winner"));
    }

    [Fact]
    public void AudioManagerMakesOneSourcePerSoundAndPlaysByName()
    {
        Host.Load(1);
        AudioManager audio = Object.FindObjectOfType<AudioManager>();
        // Seven distinct sources among the sounds, each with its clip, volume and pitch copied
        // over.
        Assert.Equal(7, audio.sounds.Select(sound => sound.source).Distinct().Count());
        Assert.All(audio.sounds, sound =>
        {
            Assert.Same(sound.clip, sound.source.clip);
            Assert.Equal(sound.volume, sound.source.volume);
            Assert.Equal(sound.pitch, sound.source.pitch);
        });
        // Playing by name shows up as the line "plays StepLeft" on the console.
        Assert.Equal("plays StepLeft" + Environment.NewLine, Host.Output(() => audio.Play("StepLeft")));
    }

    [Fact]
    public void BackgroundTurnsAtItsRotationPerSecond()
    {
        Host.Load(1);
        Host.Run(1);
        // Load runs one frame and Run(1) fifty more. The expected 10.2 degrees is compared to two
        // decimal places.
        Assert.Equal(10.2f, Host.Find("GameBackground").transform.rotation.eulerAngles.z, 2);
    }
}
