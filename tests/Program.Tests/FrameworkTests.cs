/*
 * Checks framework behaviour with no game server: the loading window's progress, and how
 * GUIManager creates, finds, stacks and closes windows. It also checks that a scene change
 * announces its steps in order, destroys old objects and enters the state set in advance.
 */
using System.Collections.Generic;
using Games;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void TheLoadingWindowFollowsTheTablesAndGoesWhenTheyAreRead()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            game.Player.RunFrames(3);
            GUILoading loading = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            Assert.True(loading.IsVisible);
            // While the tables are read, progress sits strictly between the start and the end.
            Assert.InRange(loading.Progress, 0.01f, 0.99f);
            Assert.Contains("GUILoading", game.Player.Execute("windows"));

            Assert.True(game.RunUntil(() => !loading.IsVisible));
            Assert.Equal(1f, loading.Progress);
        }
    }

    [Fact]
    public void WindowsAreMadeOnceFoundStackedAndClosed()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            game.Player.RunFrames(2);
            GUIManager gui = Globals.Instance.MGUIManager;
            List<GUIPreLogin> made = new List<GUIPreLogin>();
            // Two requests for the same window type yield one instance, and both callbacks receive
            // it.
            gui.CreateWindow<GUIPreLogin>(w => made.Add(w));
            gui.CreateWindow<GUIPreLogin>(w => made.Add(w));
            // The callbacks run at the end of the frame, after the caller's lines.
            Assert.Empty(made);
            game.Player.RunFrames(1);
            Assert.Equal(2, made.Count);
            Assert.Same(made[0], made[1]);
            Assert.Same(made[0], gui.GetGUIWindow<GUIPreLogin>());
            Assert.Single(Object.FindObjectsOfType(typeof(GUIPreLogin)));
            Assert.True(gui.IsTopWindow(made[0]));

            GUIChatForbiddenListDlg dialog = null;
            // A newly created window goes on top of the one before it.
            gui.CreateWindow<GUIChatForbiddenListDlg>(w => dialog = w);
            game.Player.RunFrames(1);
            Assert.True(gui.IsTopWindow(dialog));
            Assert.False(gui.IsTopWindow(made[0]));

            // Closing removes the window, and the previous window becomes the top again.
            dialog.Close();
            game.Player.RunFrames(1);
            Assert.Null(gui.GetGUIWindow<GUIChatForbiddenListDlg>());
            Assert.False(gui.IsCreatedWindow<GUIChatForbiddenListDlg>());
            Assert.True(gui.IsTopWindow(made[0]));
            Assert.DoesNotContain("GUIChatForbiddenListDlg", game.Player.Execute("windows"));
        }
    }

    [Fact]
    public void ASceneChangeTellsItsStepsInOrderClearsTheOldSceneAndEntersTheNextState()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            game.Player.RunFrames(2);
            List<string> heard = new List<string>();
            List<ISubscriber> subscribers = new List<ISubscriber>();
            foreach (string evt in new[] { ScenePublisher.EVENT_PREPARE_LOAD, ScenePublisher.EVENT_LOADING, ScenePublisher.EVENT_LOADED })
            {
                ISubscriber s = EventManager.Subscribe(ScenePublisher.NAME + ":" + evt);
                string name = evt;
                // Each handler records the event name with one or two arguments. Loading is heard
                // twice, with 0 and with 1.
                s.Handler = args => heard.Add(name + " " + args[0] + (args.Length > 1 ? " " + args[1] : ""));
                subscribers.Add(s);
            }
            // Made before the change, this object must be destroyed by it. Unity's == null is true
            // for a destroyed object.
            GameObject oldScene = new GameObject("OldSceneObject");
            GameStatusManager states = Singleton<GameStatusManager>.Instance;
            // The next state is set before the change, and the change ends in it.
            states.MGameNextState = GameState.GAME_STATE_ROLE_CREATE;

            Globals.Instance.MSceneManager.ChangeScene("SomeScene");
            Assert.True(game.RunUntil(() => states.MGameState == GameState.GAME_STATE_ROLE_CREATE, 20));

            Assert.Equal(new[] { "PrepareLoad SomeScene", "Loading SomeScene 0", "Loading SomeScene 1", "Loaded SomeScene 1" }, heard);
            Assert.IsType<RoleCreateStatus>(states.MCurrentGameStatus);
            Assert.Equal(GameState.GAME_STATE_ROLE_CREATE, states.GetStatus());
            Assert.True(oldScene == null);
            Assert.NotNull(Globals.Instance.MStarter);

            // Once the prepare-load subscriber is dropped, a new prepare notice adds nothing to
            // the four events heard.
            subscribers[0].Unsubscribe();
            new ScenePublisher().NotifyScenePrepareLoad("Again");
            Assert.Equal(4, heard.Count);
        }
    }
}
