/*
 * Checks walking on the ring, jumps across it, catching and throwing the ball, damage, deaths and
 * new rounds. It sends actions to PlayerInput objects and moves the ball by hand. Positions are
 * compared with Near, which accepts a distance under 0.01. ThrowThrough fakes a throw by setting
 * the ball's last thrower, placing the ball on a player and giving it speed towards the centre, so
 * hit rules can be tested without aiming. The tests rely on the starting places on a ring of
 * radius 1.2: player 1 at the bottom and player 2 on the right.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class PlayerTests
{
    static GameObject Ball => Host.Find("Ball");

    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{actual} is not {expected}");

    /// <summary>Player 1 jumps from the bottom through the ball's spawn point, catching as he reaches it.</summary>
    static void JumpAndCatch(PlayerInput input)
    {
        // 17 frames of jump, then 5 frames for the catch to take.
        input.Send("Jump", null);
        Host.Run(0.34f);
        input.Send("Catch", null);
        Host.Run(0.1f);
    }

    /// <summary>Puts a moving ball, last thrown by the given player, on the target, and lets it leave him.</summary>
    static void ThrowThrough(PlayerController target, int thrower)
    {
        Ball.GetComponent<Ball>().lastPlayer = thrower;
        Ball.transform.position = target.transform.position;
        // Velocity is -4 times the target's position, so the ball heads straight for the centre.
        // On a ring of 1.2 that is 4.8 units/s, and about 0.96 units covered in the 0.2 s run.
        Ball.GetComponent<Rigidbody2D>().velocity = target.transform.position * -4;
        Host.Run(0.2f);
    }

    [Fact]
    public void PlayersWalkAroundTheRingAimAndJumpAcrossIt()
    {
        Host.Load(1);
        GameTests.Join(2);
        PlayerController first = Scenes.players[0].GetComponent<PlayerController>(), second = Scenes.players[1].GetComponent<PlayerController>();
        Near(new Vector3(0, -1.2f, 0), first.transform.position);
        Near(new Vector3(1.2f, 0, 0), second.transform.position);
        // Player 2 gets the second cursor sprite.
        Assert.Equal("Cursor2", second.cursor.sprite.name);

        string steps = Host.Output(() =>
        {
            // Half a second moving right walks player 1 one radian round the ring, i.e. 2 rad/s.
            // That takes him from the bottom to (1.2 sin 1, -1.2 cos 1) ≈ (1.01, -0.65), with step
            // sounds alternating left and right.
            Scenes.players[0].Send("Move", new Vector2(1, 0));
            Host.Run(0.5f);
            Scenes.players[0].Send("Move", Vector2.zero);
        });
        Assert.Equal("plays StepLeft\nplays StepRight\n", steps.ReplaceLineEndings("\n"));
        Near(new Vector3(1.2f * Mathf.Sin(1), -1.2f * Mathf.Cos(1), 0), first.transform.position);

        // Aiming straight up turns the sight to 0 degrees.
        Scenes.players[1].Send("Aim", new Vector2(0, 1));
        Engine.Frame();
        Assert.Equal(0, second.viseur.transform.rotation.eulerAngles.z);

        string sounds = Host.Output(() =>
        {
            // A jump crosses the ring in a straight line at 3.6 units/s. At 0.3 s, x = 1.2 - 1.08
            // = 0.12. The 2.4 units across take about 0.67 s, so he has landed at (-1.2, 0) by 0.8
            // s.
            Scenes.players[1].Send("Jump", null);
            Host.Run(0.3f);
            Near(new Vector3(1.2f - 3.6f * 0.3f, 0, 0), second.transform.position);
            Assert.NotEqual(90, second.transform.rotation.eulerAngles.z);
            Host.Run(0.5f);
        });
        Assert.Equal("plays PlayerJump\nplays PlayerLanding\n", sounds.ReplaceLineEndings("\n"));
        Near(new Vector3(-1.2f, 0, 0), second.transform.position);
    }

    [Fact]
    public void ACatchInTheAirHoldsTheBallInBulletTimeAndLandingThrowsIt()
    {
        PlayerController[] players = GameTests.StartMatch(2);
        // Player 1's catch marks the ball as his (lastPlayer 1), tints it (0.5, 0.5, 1) and slows
        // time to 0.75.
        Assert.Contains("plays PlayerCatch", Host.Output(() => JumpAndCatch(Scenes.players[0])));
        Assert.Equal(1, Ball.GetComponent<Ball>().lastPlayer);
        Assert.Equal(new Color(0.5f, 0.5f, 1), Ball.GetComponent<SpriteRenderer>().color);
        Assert.Equal(0.75f, Time.timeScale);
        Host.Run(0.1f);
        // While held, the ball sits 0.1 above the player.
        Near(players[0].transform.position + new Vector3(0, 0.1f, 0), Ball.transform.position);

        // Waits up to 100 frames for time to return to 1, which landing brings. The ball is then
        // thrown at 5 along x, and the platform may already have sped it by 1.015 once or twice.
        for (int frame = 0; frame < 100 && Time.timeScale != 1; frame++) Engine.Frame();
        Vector2 velocity = Ball.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(0, velocity.y);
        Assert.InRange(velocity.x, 5, 5 * 1.015f * 1.015f);
    }

    [Fact]
    public void AGrabWindowThatMeetsNothingCloses()
    {
        PlayerController[] players = GameTests.StartMatch(2);
        // Catching 0.1 s into the jump, before he reaches the ball, leaves the ball untouched and
        // time back at 1 once the window closes.
        Scenes.players[0].Send("Jump", null);
        Host.Run(0.1f);
        Scenes.players[0].Send("Catch", null);
        Host.Run(1);
        Assert.Equal(0, Ball.GetComponent<Ball>().lastPlayer);
        Assert.Equal(Color.white, Ball.GetComponent<SpriteRenderer>().color);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ABallThrownAtAnotherPlayerCostsHimALife()
    {
        PlayerController[] players = GameTests.StartMatch(2);
        // Aiming down-right before the catch sends the throw at player 2.
        Scenes.players[0].Send("Aim", new Vector2(1, -1));
        JumpAndCatch(Scenes.players[0]);
        Assert.Contains("plays PlayerDamage", Host.Output(() => Host.Run(1.5f)));
        // Player 2 loses one of his 3 lives and is tinted red. The thrower keeps all 3.
        Assert.Equal(2, players[1].lifePoints);
        Assert.Equal(new Color(1, 0, 0), players[1].GetComponent<SpriteRenderer>().color);
        Assert.Equal(3, players[0].lifePoints);
    }

    [Fact]
    public void AtZeroLivesThePlayerIsRemovedWithTheDeathSound()
    {
        PlayerController[] players = GameTests.StartMatch(3);
        players[2].lifePoints = 1;
        // A last life lost to player 1's ball plays the death sound and deactivates player 3.
        Assert.Contains("plays PlayerDeath", Host.Output(() => ThrowThrough(players[2], 1)));
        Assert.False(players[2].gameObject.activeSelf);
    }

    [Fact]
    public void OnlyAMovingBallThrownByAnotherPlayerHits()
    {
        PlayerController[] players = GameTests.StartMatch(2);
        // A ball last thrown by player 2 passes through player 2 without harm.
        ThrowThrough(players[1], 2);
        Assert.Equal(3, players[1].lifePoints);
        // A ball credited to player 1 but not moving is put on player 2 for one frame and then
        // moved away, and it must not hit.
        Ball.GetComponent<Ball>().lastPlayer = 1;
        Ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Ball.transform.position = players[1].transform.position;
        Engine.Frame();
        Ball.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.Equal(3, players[1].lifePoints);
    }

    [Fact]
    public void APlayerIsHitOnceASecondAndOnceUntilHeLands()
    {
        PlayerController[] players = GameTests.StartMatch(2);
        PlayerController target = players[1];
        // Four lives, so several hits can be counted without a death.
        target.lifePoints = 4;
        ThrowThrough(target, 1);
        // The second throw comes 0.2 s after the first, inside the one-second pause, so only one
        // life is lost.
        ThrowThrough(target, 1);
        Assert.Equal(3, target.lifePoints);

        // A jump speed of 1 keeps him airborne about 2.4 s for the 2.4 units across, long enough
        // for two throws more than a second apart.
        target.jumpSpeed = 1;
        Host.Run(1);
        Scenes.players[1].Send("Jump", null);
        Host.Run(0.1f);
        // Hit in the air: 3 to 2.
        ThrowThrough(target, 1);
        Assert.Equal(2, target.lifePoints);
        Host.Run(1.1f);
        // More than a second later but still before landing: no hit.
        ThrowThrough(target, 1);
        Assert.Equal(2, target.lifePoints);
        Host.Run(1);
        // Landed on the far side, he can be hit again: 2 to 1.
        Near(new Vector3(-1.2f, 0, 0), target.transform.position);
        ThrowThrough(target, 1);
        Assert.Equal(1, target.lifePoints);
    }

    [Fact]
    public void ThePlatformSpeedsTheBallAndLeavingTheArenaSendsItBack()
    {
        GameTests.StartMatch(2);
        Rigidbody2D body = Ball.GetComponent<Rigidbody2D>();
        Ball.transform.position = Vector3.zero;
        body.velocity = new Vector2(0, 1);
        Ball.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0);
        Ball.GetComponent<Animator>().Play("Flying");
        // Frames run until the ball's speed changes, which crossing the platform does by a factor
        // of 1.015.
        for (int frame = 0; frame < 100 && body.velocity.y == 1; frame++) Engine.Frame();
        Assert.Equal(1.015f, body.velocity.y);

        // At 5 units/s upwards the ball leaves the arena within 0.3 s. It is put back near
        // (-0.121, 0.452), stopped, white and in BallAppear.
        body.velocity = new Vector2(0, 5);
        Host.Run(0.3f);
        Near(new Vector3(-0.121f, 0.452f, 0), Ball.transform.position);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(Color.white, Ball.GetComponent<SpriteRenderer>().color);
        Assert.Equal("BallAppear", Ball.GetComponent<Animator>().state);
    }

    [Fact]
    public void WhenOnePlayerIsLeftHeScoresAndEveryoneComesBack()
    {
        PlayerController[] players = GameTests.StartMatch(2);
        // Player 1 first walks off his starting place, so his return to it can be seen.
        Scenes.players[0].Send("Move", new Vector2(-1, 0));
        Host.Run(0.2f);
        Scenes.players[0].Send("Move", Vector2.zero);
        players[1].lifePoints = 1;
        // Player 2's last life lost leaves one player. Panel 1 gains a point, NewRound shows,
        // lives reset to 3, player 2 returns, and both stand on their starting places.
        ThrowThrough(players[1], 1);
        Assert.Equal(1, Host.Find("Panel1").GetComponent<LifePointsCount>().Points);
        Assert.Equal(new Vector3(1, 1, 0), Host.Find("NewRound").transform.localScale);
        Assert.All(players, player => Assert.Equal(3, player.lifePoints));
        Assert.True(players[1].gameObject.activeSelf);
        Near(new Vector3(0, -1.2f, 0), players[0].transform.position);
        Near(new Vector3(1.2f, 0, 0), players[1].transform.position);
        // NewRound is hidden again within 0.4 s.
        Host.Run(0.4f);
        Assert.Equal(Vector3.zero, Host.Find("NewRound").transform.localScale);
    }
}
