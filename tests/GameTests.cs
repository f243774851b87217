/*
 * Plays the game through Play's Start, Command and Screen, and asserts on the printed screen text.
 * Start sets the game's statics as earlier play would have left them, silences the error log and
 * loads a scene. Do feeds commands and keeps the latest screen in a shared field, which the
 * helpers and assertions read. PlayUntil reads the track line and presses space when an obstacle
 * is close ahead of the grounded player, and gives up after 100 commands. Each test begins with
 * Start so that it does not depend on what an earlier test left behind.
 */
using Xunit;

// The game keeps its state in static fields, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through examples/Play as a player does: commands in, screen out.
public class GameTests
{
    static string screen;

    // Starts a scene with the statics that the menu and the earlier levels would have left.
    static void Start(string scene, int rounds = 5, int questionIndex = 0, int selectedIndex = 0)
    {
        Global.win_rate = rounds;
        GameManager.questionIndex = questionIndex;
        button.selectedIndex = selectedIndex;
        // Exceptions that the game logs through Debug.Log would otherwise fill the test output.
        Console.SetError(TextWriter.Null);
        Play.Start(scene);
        screen = Play.Screen();
    }

    static string Do(params string[] commands)
    {
        foreach (var command in commands) screen = Play.Command(command);
        return screen;
    }

    /// <summary>
    /// With no track line the result is empty, so the IndexOf calls made on it give -1.
    /// </summary>
    static string Track(string shown) => shown.Split('\n').FirstOrDefault(line => line.StartsWith("track:")) ?? "";

    // Lets time pass and jumps when one of the obstacles is close ahead of the player on the ground, until done.
    static string PlayUntil(Func<string, bool> done, string obstacles = "#")
    {
        // 100 commands at half a second each allow 50 s of game time.
        for (int i = 0; i < 100; i++)
        {
            var track = Track(screen);
            // '@' is drawn only while the player is on the ground, so an airborne player gives -1
            // and no jump is tried.
            int player = track.IndexOf('@');
            // An empty obstacles string gives an empty array, for which IndexOfAny returns -1, so
            // the player never jumps.
            int next = player < 0 ? -1 : track.IndexOfAny(obstacles.ToCharArray(), player + 1);
            // With the player in column 3 and a cactus in column 7, the gap is 4, so space is
            // pressed.
            if (done(Do(next >= 0 && next - player <= 4 ? "space" : ""))) return screen;
        }
        throw new Exception("never came:\n" + screen);
    }

    static bool QuestionOpen(string shown) => shown.Contains("Question:");

    static void AnswerAll(params string[] answers)
    {
        foreach (var answer in answers)
        {
            PlayUntil(QuestionOpen);
            Do(answer);
        }
    }

    [Theory]
    [InlineData("5", "前往醫療院所看病")]
    [InlineData("10", "用藥五大核心")]
    public void Menu_starts_lv1_with_the_chosen_question_set(string choice, string firstStatement)
    {
        Start("Menu", rounds: 0);
        Assert.Contains("== lv1 ==", Do(choice));
        Assert.Contains(firstStatement, PlayUntil(QuestionOpen));
    }

    [Fact]
    public void Space_jumps_only_from_the_ground_and_again_after_landing()
    {
        Start("lv1");
        Assert.Contains('^', Track(Do("space")));
        // The second space comes while the player is still in the air, and the test expects it to
        // be ignored, so the player is back on the ground at the end.
        Assert.Contains('@', Track(Do("", "space", "")));
        Assert.Contains('^', Track(Do("space")));
    }

    [Fact]
    public void Cacti_and_questions_spawn_and_scroll_left_and_scenery_wraps()
    {
        Start("lv1");
        int cloud = Track(screen).IndexOf('~');
        // After three seconds the cloud's column is larger than at the start, which is only
        // possible if it has left the left end and come back in from the right.
        Assert.True(Track(Do("", "", "", "", "", "")).IndexOf('~') > cloud);
        int cactus = Track(Do("")).IndexOf('#');
        Assert.True(Track(Do("")).IndexOf('#') < cactus);
        var track = Track(PlayUntil(shown => Track(shown).Contains('?')));
        // When the first question item comes into view, exactly one cactus is on the track.
        Assert.Single(track, '#');
    }

    [Fact]
    public void A_cactus_ends_the_game_and_stops_time()
    {
        Start("lv1");
        var over = PlayUntil(shown => shown.Contains("遊戲結束"), obstacles: "");
        Assert.Contains("buttons: restart", over);
        // Another command leaves the screen identical, so nothing moved.
        Assert.Equal(over, Do(""));
    }

    [Fact]
    public void A_question_item_opens_the_next_question_and_pauses()
    {
        // An index of 2 makes the third statement the next one asked.
        Start("lv1", questionIndex: 2);
        var open = PlayUntil(QuestionOpen);
        Assert.Contains("想知道藥品是否合法", open);
        Assert.Contains("buttons: O X", open);
        Assert.Equal(open, Do(""));
    }

    [Theory]
    [InlineData(5, "前往醫療院所看病")]
    [InlineData(10, "用藥五大核心")]
    public void The_question_number_wraps_after_the_rounds_last(int rounds, string firstStatement)
    {
        // Starting at an index equal to the round count makes the next question wrap back to the
        // first statement, which "O" answers correctly.
        Start("lv1", rounds, questionIndex: rounds);
        Assert.Contains(firstStatement, PlayUntil(QuestionOpen));
        Assert.False(QuestionOpen(Do("O")));
    }

    [Fact]
    public void Lv1_right_answer_resumes_and_a_wrong_one_greens_the_right_button()
    {
        Start("lv1");
        PlayUntil(QuestionOpen);
        var resumed = Do("O");
        Assert.False(QuestionOpen(resumed));
        // The track differs one command later, so time runs again.
        Assert.NotEqual(Track(resumed), Track(Do("")));
        PlayUntil(QuestionOpen);
        // "O" is wrong for the second statement, so "X" turns green and both buttons are disabled.
        var over = Do("O");
        Assert.Contains("buttons: O(disabled) X(green)(disabled)", over);
        Assert.Contains("遊戲結束", over);
    }

    [Fact]
    public void Lv2_shows_four_options_and_a_wrong_answer_greens_the_right_one_then_restart_reloads_lv2()
    {
        Start("lv2");
        var open = PlayUntil(QuestionOpen);
        Assert.Contains("陳先生被醫師診斷有高血壓", open);
        Assert.Contains("3: 繼續按時服用", open);
        Assert.False(QuestionOpen(Do("3")));
        PlayUntil(QuestionOpen);
        var over = Do("1");
        Assert.Contains("buttons: 1(disabled) 2(disabled) 3(disabled) 4(green)(disabled)", over);
        Assert.Contains("遊戲結束", over);
        Assert.Contains("== lv2 ==", Do("restart"));
    }

    [Fact]
    public void Five_right_answers_win_and_next_goes_to_lv2()
    {
        Start("lv1");
        AnswerAll("O", "X", "O", "O", "X");
        Assert.Contains("buttons: menu next", screen);
        Assert.Contains("== lv2 ==", Do("next"));
    }

    [Fact]
    public void After_winning_lv2_a_new_round_from_the_menu_plays_as_lv1()
    {
        // This value for selectedIndex stands for the state that earlier lv2 play would have left.
        Start("lv2", selectedIndex: 1);
        AnswerAll("3", "4", "3", "2", "3");
        Assert.Contains("== Menu ==", Do("menu"));
        Do("5");
        PlayUntil(QuestionOpen);
        Assert.Contains("buttons: O(green)(disabled) X(disabled)", Do("X"));
        Assert.Contains("== lv1 ==", Do("restart"));
    }

    [Fact]
    public void Esc_pauses_and_continue_resumes()
    {
        Start("lv1");
        var paused = Do("esc");
        Assert.Contains("buttons: continue", paused);
        Assert.Equal(paused, Do(""));
        Assert.DoesNotContain("continue", Do("continue"));
        Assert.NotEqual(Track(screen), Track(Do("")));
    }

    [Fact]
    public void Continue_goes_back_to_an_open_question_or_restarts_after_a_game_over()
    {
        Start("lv1");
        var open = PlayUntil(QuestionOpen);
        Assert.False(QuestionOpen(Do("esc")));
        // Continue brings back exactly the screen with the open question.
        Assert.Equal(open, Do("continue"));
        // "X" is a wrong answer and ends the game, and esc then opens the pause panel over it.
        Assert.Contains("continue", Do("X", "esc"));
        var restarted = Do("continue");
        Assert.DoesNotContain("遊戲結束", restarted);
        Assert.Contains('@', Track(restarted));
    }

    [Fact]
    public void Restart_reloads_the_level()
    {
        Start("lv1");
        var fresh = Do("");
        PlayUntil(shown => shown.Contains("restart"), obstacles: "");
        // A reloaded level is deterministic, so its screen after one command matches the first
        // one.
        Assert.Equal(fresh, Do("restart"));
    }

    [Fact]
    public void The_dinosaur_jumps_and_a_cactus_or_a_question_item_ends_the_game()
    {
        Start("dino");
        Assert.Contains('^', Track(Do("space")));
        // The player is drawn first, so the cactus it ran into shows right beside it.
        Assert.Contains("@#", Track(PlayUntil(shown => shown.Contains("遊戲結束"), obstacles: "")));
        Start("dino");
        var over = PlayUntil(shown => shown.Contains("遊戲結束"));
        Assert.DoesNotContain('?', Track(over));
    }
}
