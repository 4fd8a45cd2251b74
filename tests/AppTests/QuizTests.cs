/*
 * Exercises the live quiz tab: the next-game banner, the ten-question flow with its timers, the
 * elimination rules and the results pages. AtTheQuiz opens a signed-in session on the Quizz tab,
 * optionally over a modified data file from AppSession.Data. Time passes only through "wait"
 * commands, so the tests step explicitly through the 3-second gap between questions and the answer
 * timer. Answered options are read from the screen line that holds their button text.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AppTests
{
    public class QuizTests
    {
        /// <summary>
        /// Colour codes printed after "(disabled)" on an answered option: green marks the correct
        /// answer, red the player's wrong choice.
        /// </summary>
        const string Green = "#FF31D831", Red = "#FFF12424";
        /// <summary>
        /// The correct option text for each of the ten questions, in order; options are tapped by
        /// this text.
        /// </summary>
        static readonly string[] RightAnswers = { "5", "Mars", "366", "Green", "Paris", "Eight", "Pacific", "81", "Carbon dioxide", "60" };

        static AppSession AtTheQuiz(string dataFile = "data.json")
        {
            // dataFile lets a test start from a changed copy of the seed data, as the no-quiz test
            // does.
            var app = new AppSession(dataFile);
            app.SignIn("anna@example.com", "anna123");
            app.Do("tab Quizz");
            return app;
        }

        [Fact]
        public void NextGameShowsTheComingQuiz()
        {
            using var app = AtTheQuiz();
            string screen = app.Phone.Screen();
            Assert.Contains("Label lblnextmsg: NEXT GAME ON", screen);
            Assert.Contains("Label lblnextcaption: FILM NIGHT QUIZ", screen);
            Assert.Contains("Label lblmsg: STARTS IN", screen);
            Assert.Contains("Label lbldate: 2099-06-01", screen);
            Assert.Contains("Label lbltime: 18:00", screen);
            Assert.Contains("[Participate]", screen);
            // Only the next_quiz request fails, and switching tabs away and back reloads the
            // banner.
            app.Store.Failing.Add("next_quiz");
            Assert.Contains(AppSession.NoServer, app.Do("tab Posts", "tab Quizz"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void WithNoQuizScheduledThereIsNothingToPlay()
        {
            // Empties the quizzes array in the seed data, so there is no next game to show.
            string data = AppSession.Data(d => ((JArray)d["quizzes"]).Clear());
            using var app = AtTheQuiz(data);
            string screen = app.Phone.Screen();
            Assert.Contains("Label lbldate: Play Quiz", screen);
            Assert.Contains("Label lbltime: Win & Earn Money", screen);
            Assert.DoesNotContain("NEXT GAME ON", screen);
            Assert.DoesNotContain("[Participate]", screen);
        }

        [Fact]
        public void TenRightAnswersWinTheQuiz()
        {
            using var app = AtTheQuiz();
            // After Participate, the first question appears after a three-second wait.
            string screen = app.Do("tap Participate", "wait 3");
            Assert.Contains("Label ques1: 1. What is 2 + 3?", screen);
            for (int i = 0; i < 10; i++)
            {
                // On the first and third questions the answer call fails once. The option must
                // stay enabled and the next question must not appear, so the same answer can be
                // retried after the alert.
                if (i == 0 || i == 2)
                {
                    app.Store.Failing.Add("answer");
                    screen = app.Do("tap " + RightAnswers[i], "wait 3");
                    Assert.Contains(AppSession.NoServer, screen);
                    Assert.DoesNotContain("(disabled)", screen.Split('\n').Single(l => l.Contains("[" + RightAnswers[i] + "]")));
                    Assert.DoesNotContain("Label ques" + (i + 2), screen);
                    app.Store.Failing.Clear();
                    app.Do("alert OK");
                }
                screen = app.Do("tap " + RightAnswers[i]);
                // An answered option shows its count (0) and turns disabled green, and a waittime
                // label stays until the next question.
                Assert.Contains("[" + RightAnswers[i] + " (0)] option", screen);
                Assert.Contains(" (disabled) " + Green, screen.Split('\n').Single(l => l.Contains("[" + RightAnswers[i] + " (")));
                Assert.Contains("Label waittime", screen);
                screen = app.Do("wait 3");
                // The tenth answer (i == 9) ends the quiz, so there is no question 11 to check.
                if (i < 9) Assert.Contains("Label ques" + (i + 2) + ": " + (i + 2) + ". ", screen);
            }
            // Ten right answers give one participant and one winner.
            Assert.Contains("Label lblwinn: Participants: 1", screen);
            Assert.Contains("Label lblwin: Winners: 1", screen);

            // Back leaves the quiz for the Posts tab.
            screen = app.Do("back");
            Assert.Contains("Tabs: *Posts*", screen);
            screen = app.Do("tab Quizz");
            // Having played, the player no longer gets a Participate button.
            Assert.DoesNotContain("[Participate]", screen);
            screen = app.Do("tap Results", "tap view");
            Assert.Contains("Anna", screen);
            // The winner is listed in the results with a 500-token prize.
            Assert.Contains("500 Tokens", screen);
        }

        [Fact]
        public void WrongAnswerEliminatesThePlayer()
        {
            using var app = AtTheQuiz();
            // Answers question 1 correctly and moves on to question 2.
            app.Do("tap Participate", "wait 3", "tap 5", "wait 3");
            string screen = app.Do("tap Venus");
            // The wrong choice is marked red and the correct one green, both disabled.
            Assert.Contains("[Venus] option5 (disabled) " + Red, screen);
            Assert.Contains("[Mars] option7 (disabled) " + Green, screen);
            Assert.Contains("Label eliminatedmsg1: Wrong answer! The answer is Mars", screen);
            Assert.Contains("ALERT : You are eliminated.You can continue Playing the game !!!  [Yes] [No]", screen);
            // Answering Yes lets the player keep watching, marked ELIMINATED.
            Assert.Contains("Label eliminatedmsg1: ELIMINATED", app.Do("alert Yes", "wait 1"));
            Assert.Contains("Label ques2:", app.Do("back"));

            screen = app.Do("wait 3");
            // Later questions show as KNOCKED OUT, and tapping an answer there does not bring the
            // player back.
            Assert.Contains("Label knockout2: KNOCKED OUT", screen);
            Assert.Contains("Label eliminatedmsg2: ELIMINATED", screen);
            screen = app.Do("tap 366", "wait 3");
            Assert.Contains("Label eliminatedmsg3: ELIMINATED", screen);
        }

        [Fact]
        public void NoAnswerInTimeEliminatesThePlayer()
        {
            using var app = AtTheQuiz();
            app.Do("tap Participate", "wait 3");
            // 10.5 seconds pass the answer timer without a tap, which eliminates the player and
            // removes the timer label.
            string screen = app.Do("wait 10.5");
            Assert.Contains("Label eliminatedmsg: ELIMINATED", screen);
            Assert.DoesNotContain("Label timer1", screen);
            // Tapping after elimination still moves on, but question 2 shows KNOCKED OUT.
            screen = app.Do("tap 5", "wait 3");
            Assert.Contains("Label knockout1: KNOCKED OUT", screen);
            Assert.Contains("Label eliminatedmsg1: ELIMINATED", screen);
        }

        [Fact]
        public void ResultsOfAQuizWithoutWinners()
        {
            using var app = AtTheQuiz();
            string screen = app.Do("tap Results");
            // The earlier quiz is listed by its date and has no winners.
            Assert.Contains("Label: 2026-01-01", screen);
            Assert.Contains("No Winners...", app.Do("tap view"));
            // With result and last_active failing, both the winners view and a reload of the
            // results list report NoServer.
            app.Store.Failing.Add("result");
            app.Store.Failing.Add("last_active");
            Assert.Contains(AppSession.NoServer, app.Do("back", "tap view"));
            Assert.Contains(AppSession.NoServer, app.Do("alert OK", "back", "back", "tap Results"));
            Assert.False(app.Crashed);
        }
    }
}
