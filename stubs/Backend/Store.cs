// Part of the app's server stand-in: keeps the records in memory, seeded from the data file, and
// computes each reply from them and the request, as ../../../shared/api.md describes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackendStandIn
{
    public class Store
    {
        readonly Data data;
        readonly TextWriter log;
        readonly object gate = new object();
        readonly Dictionary<string, string> otps = new Dictionary<string, string>();
        readonly List<Invitation> invitations = new List<Invitation>();
        readonly List<Answer> answers = new List<Answer>();
        readonly List<Review> reviews = new List<Review>();
        readonly List<View> views = new List<View>();
        readonly Random random = new Random();

        /// <summary>The messages sent through the contact page and the gift orders, kept in order.</summary>
        public List<string> Messages { get; } = new List<string>();
        public List<string> Orders { get; } = new List<string>();
        /// <summary>
        /// Unlike a live server, this one takes the time from whatever this function returns: quiz
        /// starts, draw dates and the dates stored for views and ratings all read it, so a test can
        /// set the time.
        /// </summary>
        public Func<DateTime> Now = () => DateTime.Now;
        /// <summary>Calls (the name after /app/) that answer status 500, as a failing server does; "*" fails them all.</summary>
        public HashSet<string> Failing { get; } = new HashSet<string>();

        public Store(string dataFile, TextWriter log)
        {
            // Records live only in this process; changes are never written back to the data file
            // and are lost when it stops, unlike a server with its own storage.
            data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
            this.log = log;
        }

        public User FindUser(string email) => data.users.FirstOrDefault(u => string.Equals(u.email, email, StringComparison.OrdinalIgnoreCase));

        User UserById(string id) => data.users.FirstOrDefault(u => u.id.ToString() == id);

        static int Number(string text) => int.TryParse(text, out int n) ? n : 0;

        static Dictionary<string, string> Form(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (var pair in (body ?? "").Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = WebUtility.UrlDecode(eq < 0 ? "" : pair.Substring(eq + 1));
            }
            return form;
        }

        /// <summary>Routes a request on its path under /app/; an unknown path answers 404 and is logged.</summary>
        public (int status, string body) Handle(string method, string path, string body)
        {
            var parts = path.Trim('/').Split('/');
            var form = Form(body);
            string Arg(int i) => parts.Length > i + 2 ? parts[i + 2] : "";
            string F(string key) => form.TryGetValue(key, out var v) ? v : "";
            object reply = null;
            // Failing is checked before routing and outside the lock, and "*" also fails unknown
            // paths; a live server fails only when something actually goes wrong.
            if (parts.Length >= 2 && (Failing.Contains(parts[1]) || Failing.Contains("*")))
                return (500, "{}");
            lock (gate)
            {
                if (parts.Length >= 2 && parts[0] == "app")
                    reply = Route(parts[1], Arg, F);
            }
            if (reply == null)
            {
                log.WriteLine("404 " + method + " " + path);
                return (404, "{}");
            }
            return (200, JsonConvert.SerializeObject(reply));
        }

        object Route(string call, Func<int, string> arg, Func<string, string> f)
        {
            switch (call)
            {
                // 1. Account
                case "login": return Login(f("username"), f("password"));
                case "registration": return Register(f("first_name"), f("last_name"), f("email"), f("password"), f("conf_password"), f("mobile"));
                case "forgot_password": return ForgotPassword(f("username"));
                case "reset_password": return ResetPassword(f("otp"), f("npassword"), f("cpassword"));
                case "wallet": return new { wallet = UserById(arg(0))?.wallet ?? 0 };
                case "profile": return Profile(arg(0));
                case "change_password": return ChangePassword(arg(0), f("old_password"), f("new_password"), f("conf_password"));
                case "edit_profile": return EditProfile(f("user_id"), f("first_name"), f("last_name"), f("email"), f("mobile"));
                case "send_msg": return SendMessage(f("name"), f("email"), f("msg"));
                // 2. Friends and tokens
                case "friend_invite": return Friends(arg(0));
                case "friend": return Invite(arg(0), f("email"));
                case "friend_count": return CollectFriend(f("f_id"), f("user_id"));
                // 3. Wallet and token history
                case "token_table": return TokenTable(arg(0));
                // 4. Quiz
                case "next_quiz": return NextQuiz();
                case "questions": return Questions(arg(0));
                case "answer": return AnswerQuestion(f("sec_id"), f("q_id"), f("user_id"), f("answer"));
                case "result_api": return Results();
                case "last_active": return LastActive();
                case "result": return Winners(arg(0));
                // 5. Tickets
                case "ticket": return Tickets(arg(0));
                case "district": return new { district = data.districts.Select(d => new { d_id = d.id.ToString(), d_name = d.name }) };
                case "add_lotto": return AddLotto(f("lotto_no"), f("movie_id"), f("user_id"), f("location"));
                case "myTickets": return MyTickets(arg(0));
                case "winners": return LuckyWinners();
                // 6. Reviews
                case "review_list": return new { reviews = data.films.Select(film => FilmReviews(film, null)) };
                case "single_film": return SingleFilm(arg(0), arg(1));
                case "insert_review": return InsertReview(f("review"), f("film_id"), f("user_id"), f("rating"));
                case "user_review": return UserReviews(arg(0));
                // 7. Videos and gifts
                case "update_view": return UpdateView(f("item_id"));
                case "check_view": return new { status = views.Any(v => v.user == Number(f("user_id")) && v.video == Number(f("item_id"))) ? "1" : "0" };
                case "add_view": return AddView(f("user_id"), f("item_id"), f("category"));
                case "check_count": return CheckCount(f("user_id"), f("item_id"));
                case "add_count": return AddCount(f("user_id"), f("item_id"));
                case "update_count": return UpdateCount(f("item_id"));
                case "update_usertoken": return UpdateUserToken(f("user_id"), f("user_token"));
                case "remaining_token": return VideoRecord(data.videos.FirstOrDefault(v => v.id == Number(f("item_id"))));
                case "booking": return Booking(f("item_id"), f("user_id"), f("price"), f("qty"), f("no"), f("email"));
                // 8. Calls of the view models
                case "videos": return new { videos = data.videos.Select(VideoRecord) };
                case "image_still": return new { image_still = data.posters.Select(PosterRecord) };
                case "single_still": return new { image_still = PosterRecord(data.posters.FirstOrDefault(p => p.id == Number(arg(0)))) };
                case "gifts": return Gifts(arg(0));
                default: return null;
            }
        }

        // ---- 1. Account ----

        object Login(string email, string password)
        {
            var user = FindUser(email);
            if (user == null || user.password != password)
                return new { success = "0", message = "Invalid email or password" };
            return new { user_id = user.id.ToString(), success = "1", message = "Login successful" };
        }

        object Register(string first, string last, string email, string password, string confirm, string mobile)
        {
            if (FindUser(email) != null)
                return new { success = "0", message = "Email already exists" };
            if (password != confirm)
                return new { success = "0", message = "Passwords do not match" };
            data.users.Add(new User
            {
                id = data.users.Select(u => u.id).DefaultIfEmpty(0).Max() + 1,
                first_name = first, last_name = last, email = email, password = password, mobile = mobile,
                created = Now().ToString("yyyy-MM-dd"),
            });
            return new { success = "1", message = "Registration successful" };
        }

        object ForgotPassword(string email)
        {
            var user = FindUser(email);
            if (user == null)
                return new { success = "0", message = "Email does not exist" };
            // A live server has to get the code to the user, but here the six-digit code only goes
            // to the log, and every request adds another valid code while older ones remain.
            string code = random.Next(100000, 1000000).ToString();
            otps[code] = user.email;
            log.WriteLine("OTP for " + user.email + ": " + code);
            return new { success = "1" };
        }

        object ResetPassword(string otp, string password, string confirm)
        {
            if (!otps.TryGetValue(otp, out var email))
                return new { success = "0", message = "Invalid code" };
            if (password != confirm)
                return new { success = "0", message = "Passwords do not match" };
            otps.Remove(otp);
            FindUser(email).password = password;
            return new { success = "1" };
        }

        object Profile(string id)
        {
            var user = UserById(id);
            if (user == null) return new { profile = (object)null };
            return new
            {
                profile = new
                {
                    au_id = user.id.ToString(), au_fname = user.first_name, au_lname = user.last_name, au_email = user.email,
                    au_username = user.email, au_mob = user.mobile, au_pic = user.pic, au_wallet = user.wallet.ToString(), au_cdate = user.created,
                }
            };
        }

        object ChangePassword(string id, string old, string password, string confirm)
        {
            var user = UserById(id);
            if (user == null || user.password != old) return new { success = "0" };
            if (password != confirm) return new { success = "2" };
            user.password = password;
            return new { success = "1" };
        }

        object EditProfile(string id, string first, string last, string email, string mobile)
        {
            var user = UserById(id);
            if (user == null) return new { success = "0" };
            user.first_name = first;
            user.last_name = last;
            user.email = email;
            user.mobile = mobile;
            return new { success = "1" };
        }

        object SendMessage(string name, string email, string message)
        {
            string line = "Message from " + name + " <" + email + ">: " + message;
            Messages.Add(line);
            log.WriteLine(line);
            return new { success = "1" };
        }

        // ---- 2. Friends and tokens ----

        object Friends(string id)
        {
            var mine = invitations.Where(i => i.user_id.ToString() == id).ToList();
            return new
            {
                in_friends = mine.Where(i => FindUser(i.email) == null).Select((i, n) => new
                {
                    si_no = (n + 1).ToString(), f_id = i.id.ToString(), f_user = i.user_id.ToString(), f_email = i.email, f_status = "0",
                }),
                act_friends = mine.Where(i => FindUser(i.email) != null).Select(i =>
                {
                    var friend = FindUser(i.email);
                    return new
                    {
                        f_id = i.id.ToString(), f_user = i.user_id.ToString(), f_status = i.collected ? "2" : "1",
                        au_fname = friend.first_name, au_lname = friend.last_name, au_email = friend.email, au_pic = friend.pic,
                    };
                }),
            };
        }

        object Invite(string id, string email)
        {
            if (UserById(id) == null || string.IsNullOrWhiteSpace(email))
                return new { success = "1", message = "Enter an email address" };
            if (invitations.Any(i => i.user_id.ToString() == id && string.Equals(i.email, email, StringComparison.OrdinalIgnoreCase)))
                return new { success = "1", message = "This friend is already invited" };
            invitations.Add(new Invitation { id = invitations.Count + 1, user_id = Number(id), email = email });
            // The invitation is only logged; no message reaches the invited address, although the
            // reply says one was sent.
            log.WriteLine("Invitation to " + email + " from user " + id);
            return new { success = "1", message = "Success, Message sent successfully!" };
        }

        object CollectFriend(string invitationId, string userId)
        {
            var invitation = invitations.FirstOrDefault(i => i.id.ToString() == invitationId && i.user_id.ToString() == userId);
            if (invitation == null || invitation.collected || FindUser(invitation.email) == null)
                return new { success = "0" };
            invitation.collected = true;
            UserById(userId).wallet += data.invite_tokens;
            return new { success = "1" };
        }

        // ---- 3. Wallet and token history ----

        object TokenTable(string id)
        {
            var user = UserById(id);
            var seen = views.Where(v => v.user.ToString() == id).ToList();
            return new
            {
                profile = user == null ? "" : user.first_name + " " + user.last_name,
                token = (user?.wallet ?? 0).ToString(),
                x = seen.Count.ToString(),
                remains = data.videos.Count(v => !seen.Any(s => s.video == v.id)),
                y = data.videos.Count.ToString(),
                success = 1,
                message = "",
                usertoken = seen.Select(v =>
                {
                    var video = data.videos.First(x => x.id == v.video);
                    return new
                    {
                        category = video.category, title = video.title, item_id = video.id.ToString(),
                        start_date = v.date.ToString("yyyy-MM-dd"), expire_date = v.date.AddDays(30).ToString("yyyy-MM-dd"),
                    };
                }),
            };
        }

        // ---- 4. Quiz ----

        Quiz OpenQuiz() => data.quizzes.Where(q => q.Start <= Now()).OrderByDescending(q => q.Start).FirstOrDefault();

        object NextQuiz()
        {
            var next = data.quizzes.Where(q => q.Start > Now()).OrderBy(q => q.Start).FirstOrDefault();
            if (next == null) return new { success = "0" };
            return new { success = "1", next_quiz_date = next.date, next_quiz_time = next.time, caption = next.caption };
        }

        static string QuestionId(Quiz quiz, int index) => (quiz.id * 100 + index + 1).ToString();

        object Questions(string id)
        {
            var quiz = OpenQuiz();
            if (quiz == null) return new { exist = 0, questions = new object[0] };
            return new
            {
                exist = answers.Any(a => a.quiz == quiz.id && a.user.ToString() == id) ? 1 : 0,
                questions = quiz.questions.Select((q, i) =>
                {
                    var votes = answers.Where(a => a.quiz == quiz.id && a.question.ToString() == QuestionId(quiz, i)).ToList();
                    return new
                    {
                        q_id = QuestionId(quiz, i), sec_id = quiz.id.ToString(), question = q.question,
                        option1 = q.options[0], option2 = q.options[1], option3 = q.options[2], option4 = q.options[3],
                        answer = q.answer.ToString(),
                        count1 = votes.Count(a => a.pick == 1).ToString(), count2 = votes.Count(a => a.pick == 2).ToString(),
                        count3 = votes.Count(a => a.pick == 3).ToString(), count4 = votes.Count(a => a.pick == 4).ToString(),
                        status = "1", caption = quiz.caption, p_date = quiz.date, c_date = quiz.date,
                    };
                }),
            };
        }

        object AnswerQuestion(string section, string questionId, string userId, string pick)
        {
            var quiz = data.quizzes.FirstOrDefault(q => q.id.ToString() == section);
            int index = quiz == null ? -1 : Enumerable.Range(0, quiz.questions.Count).FirstOrDefault(i => QuestionId(quiz, i) == questionId, -1);
            if (index < 0) return new { success = "0", message = "No such question" };
            var question = quiz.questions[index];
            bool right = question.answer == Number(pick);
            if (!answers.Any(a => a.question.ToString() == questionId && a.user.ToString() == userId))
                answers.Add(new Answer { quiz = quiz.id, question = Number(questionId), user = Number(userId), pick = Number(pick), right = right });
            if (right) return new { success = "1", message = "Right answer" };
            return new { success = "0", message = "Wrong answer! The answer is " + question.options[question.answer - 1] };
        }

        List<int> QuizWinners(Quiz quiz) => answers.Where(a => a.quiz == quiz.id && a.right).GroupBy(a => a.user)
            .Where(g => g.Count() == quiz.questions.Count).Select(g => g.Key).ToList();

        object Results()
        {
            var quiz = OpenQuiz();
            if (quiz == null) return new { participants = "0", winners = "0" };
            return new
            {
                participants = answers.Where(a => a.quiz == quiz.id).Select(a => a.user).Distinct().Count().ToString(),
                winners = QuizWinners(quiz).Count.ToString(),
            };
        }

        object LastActive() => new
        {
            winners = data.quizzes.Where(q => q.Start <= Now()).OrderByDescending(q => q.Start).Select(q => new
            {
                sec_id = q.id.ToString(), caption = q.caption, p_date = q.date, p_time = q.time, c_date = q.date, status = "1",
            }),
        };

        object Winners(string section)
        {
            var quiz = data.quizzes.FirstOrDefault(q => q.id.ToString() == section);
            var winners = quiz == null ? new List<int>() : QuizWinners(quiz);
            if (winners.Count == 0) return new { exist = "0" };
            return new
            {
                exist = "1",
                winners = winners.Select(id => data.users.First(u => u.id == id)).Select(u => new
                {
                    au_fname = u.first_name, au_lname = u.last_name, au_pic = u.pic, price = quiz.prize, section = quiz.caption, user_id = u.id.ToString(),
                }),
            };
        }

        // ---- 5. Tickets ----

        bool Drawn(Film film) => film.ResultDate <= Now();

        /// <summary>Up to three of a drawn film's entries, picked at random once and for all by the film's id.</summary>
        List<Entry> Draw(Film film)
        {
            if (!Drawn(film)) return new List<Entry>();
            var pick = new Random(film.id);
            return film.entries.OrderBy(e => pick.Next()).Take(3).ToList();
        }

        object Tickets(string id) => new
        {
            films = data.films.Select(film => new
            {
                ft_id = film.id.ToString(), ft_name = film.name, f_pic = film.pic, fr_date = film.release_date,
                exist = film.entries.FirstOrDefault(e => e.user_id.ToString() == id)?.lotto_no ?? "0",
                status = Drawn(film) ? "1" : "0",
            }),
        };

        object AddLotto(string lotto, string movieId, string userId, string location)
        {
            var film = data.films.FirstOrDefault(f => f.id.ToString() == movieId);
            if (film == null || UserById(userId) == null) return new { success = "0", message = "No such film" };
            if (film.entries.Any(e => e.user_id.ToString() == userId))
                return new { success = "0", message = "You have already participated for this movie" };
            if (Drawn(film)) return new { success = "0", message = "The draw for this movie is over" };
            film.entries.Add(new Entry { user_id = Number(userId), lotto_no = lotto, location = location });
            return new { success = "1", message = "Participated successfully" };
        }

        object MyTickets(string id)
        {
            var won = data.films.Where(f => Draw(f).Any(e => e.user_id.ToString() == id)).ToList();
            return new
            {
                status = won.Any() ? "1" : "0",
                mytickes = won.Select(f => new[] { new { name = f.name, res_date = f.result_date, pic = f.pic } }),
            };
        }

        object LuckyWinners() => new
        {
            films = data.films.Select(f => (film: f, winners: Draw(f))).Where(d => d.winners.Count == 3).Select(d =>
                new object[] { new { name = d.film.name, res_date = d.film.result_date, pic = d.film.pic } }.Concat(d.winners.Select(e =>
                {
                    var user = data.users.First(u => u.id == e.user_id);
                    return (object)new { w_name = user.first_name + " " + user.last_name, w_num = e.lotto_no, w_pic = user.pic };
                }))),
        };

        // ---- 6. Reviews ----

        JObject FilmReviews(Film film, string userId)
        {
            var all = reviews.Where(r => r.film == film.id).ToList();
            var rated = all.Where(r => r.rating > 0).ToList();
            var mine = all.FirstOrDefault(r => r.user.ToString() == userId);
            double mean = rated.Any() ? rated.Average(r => r.rating) : 0;
            return JObject.FromObject(new
            {
                ft_id = film.id.ToString(), film_name = film.name, film_summary = film.summary, film_pic = film.pic,
                rate_count = rated.Count.ToString(), review_count = all.Count(r => !string.IsNullOrWhiteSpace(r.text)).ToString(),
                percentage = Math.Round(mean * 20).ToString(), exist = rated.Any() ? "1" : "0", star_rating = Math.Round(mean).ToString(),
                review = string.IsNullOrEmpty(mine?.text) ? "0" : mine.text, rating = (mine?.rating ?? 0).ToString(),
            });
        }

        object SingleFilm(string userId, string filmId)
        {
            var film = data.films.FirstOrDefault(f => f.id.ToString() == filmId);
            return new { reviews = film == null ? null : FilmReviews(film, userId) };
        }

        object InsertReview(string text, string filmId, string userId, string rating)
        {
            if (data.films.All(f => f.id.ToString() != filmId) || UserById(userId) == null)
                return new { status = "0", message = "No such film" };
            reviews.RemoveAll(r => r.film.ToString() == filmId && r.user.ToString() == userId);
            reviews.Add(new Review { film = Number(filmId), user = Number(userId), rating = Math.Clamp(Number(rating), 0, 5), text = text, date = Now() });
            return new { status = "1", message = "Added Successfully" };
        }

        object UserReviews(string filmId) => new
        {
            review_list = reviews.Where(r => r.film.ToString() == filmId && !string.IsNullOrWhiteSpace(r.text)).OrderByDescending(r => r.date).Select(r =>
            {
                var user = data.users.First(u => u.id == r.user);
                return new
                {
                    user_review = r.text, rating = r.rating.ToString(), date = r.date.ToString("yyyy-MM-ddTHH:mm:ss"),
                    pic = user.pic, name = user.first_name + " " + user.last_name,
                };
            }),
        };

        // ---- 7. Videos and gifts ----

        static object VideoRecord(Video v) => v == null ? null : new
        {
            item_id = v.id.ToString(), category = v.category, title = v.title, description = v.description, link = v.link, pic = v.pic,
            views = v.views.ToString(), item_amount = v.amount.ToString(), remaining_token = v.remaining.ToString(),
        };

        object UpdateView(string itemId)
        {
            var video = data.videos.FirstOrDefault(v => v.id == Number(itemId));
            if (video == null) return new { views = "0", status = "0" };
            video.views++;
            return new { views = video.views.ToString(), status = "1" };
        }

        object AddView(string userId, string itemId, string category)
        {
            if (!views.Any(v => v.user == Number(userId) && v.video == Number(itemId)))
                views.Add(new View { user = Number(userId), video = Number(itemId), category = category, date = Now() });
            return new { status = "1" };
        }

        View Viewed(string userId, string itemId) => views.FirstOrDefault(v => v.user == Number(userId) && v.video == Number(itemId));

        object CheckCount(string userId, string itemId) => new
        {
            status = Viewed(userId, itemId)?.paid == true ? "1" : "0",
            wallet = UserById(userId)?.wallet ?? 0,
        };

        object AddCount(string userId, string itemId)
        {
            var view = Viewed(userId, itemId);
            if (view == null || view.paid) return new { status = "0", msg = "Nothing to pay" };
            view.paid = true;
            return new { status = "1", msg = "Counted" };
        }

        object UpdateCount(string itemId)
        {
            var video = data.videos.FirstOrDefault(v => v.id == Number(itemId));
            if (video == null || video.remaining < video.amount) return new { status = "0", msg = "No tokens left" };
            video.remaining -= video.amount;
            return new { status = "1", msg = "Updated" };
        }

        object UpdateUserToken(string userId, string tokens)
        {
            var user = UserById(userId);
            if (user == null) return new { status = "0", wallet = 0 };
            user.wallet += Number(tokens);
            return new { status = "1", wallet = user.wallet };
        }

        object Booking(string itemId, string userId, string price, string qty, string contact, string email)
        {
            var user = UserById(userId);
            var gift = data.gifts.FirstOrDefault(g => g.id == Number(itemId));
            int cost = Number(price) * Number(qty);
            if (user == null || gift == null || Number(qty) <= 0 || user.wallet < cost)
                return new { success = 0, message = "Not enough tokens" };
            user.wallet -= cost;
            // The order goes no further than Orders and the log, and Orders keeps only the user
            // and gift id.
            string order = "Order of " + qty + " x " + gift.name + " by user " + userId + " (" + contact + ", " + email + ")";
            Orders.Add(userId + ":" + gift.id);
            log.WriteLine(order);
            return new { success = 1, message = "Submitted Successfully" };
        }

        // ---- 8. Calls of the view models ----

        static object PosterRecord(Poster p)
        {
            if (p == null) return null;
            string Pic(int i) => i < p.pics.Count ? p.pics[i] : "";
            return new
            {
                still_id = p.id.ToString(), title = p.title, main_pic = p.main_pic, description = p.description,
                pic1 = Pic(0), pic2 = Pic(1), pic3 = Pic(2), pic4 = Pic(3), pic5 = Pic(4),
            };
        }

        object Gifts(string userId) => new
        {
            gifts = data.gifts.Select(g => new
            {
                gift_id = g.id.ToString(), gift_name = g.name, gift_image = g.image, gift_description = g.description,
                gift_rate = g.rate.ToString(), gift_status = g.status, reg_date = g.created,
                exist = Orders.Contains(userId + ":" + g.id) ? "1" : "0",
            }),
        };
    }
}
