// Stands in for the phone: it starts the app's App class on Xamarin.Forms with no platform, runs
// one main-thread loop with its own clock for timers, sends pages their Appearing and
// Disappearing, shows alerts, prints the screen as text and passes on taps, typing and the back
// button. It renders nothing; a person reads the text it prints.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using test_sample;

namespace DeviceStandIn
{
    public class Phone : IDisposable
    {
        class Timer
        {
            public TimeSpan Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
            public long Order;
        }

        readonly TextWriter output;
        readonly string propertiesPath;
        readonly Queue<Action> queue = new Queue<Action>();
        readonly AutoResetEvent posted = new AutoResetEvent(false);
        readonly List<Timer> timers = new List<Timer>();
        readonly List<(Page page, AlertArguments args)> alerts = new List<(Page, AlertArguments)>();
        readonly HashSet<Cell> appearedCells = new HashSet<Cell>();
        readonly MainThreadContext context;
        List<Page> shown = new List<Page>();
        long timerOrder;
        int mainThread;

        /// <summary>The device's own clock, which only the wait command moves.</summary>
        public TimeSpan Clock { get; private set; }
        public bool Closed { get; private set; }
        public App App { get; private set; }

        public Phone(TextWriter output, string propertiesPath)
        {
            this.output = output;
            this.propertiesPath = propertiesPath;
            context = new MainThreadContext(this);
            HttpWatch.Start();
        }

        public bool OnMainThread => Thread.CurrentThread.ManagedThreadId == mainThread;

        /// <summary>Sets Xamarin.Forms going as a phone's platform does, then starts the app.</summary>
        public void Start()
        {
            EnterMainThread();
            Xamarin.Forms.Device.PlatformServices = new PlatformServices(this);
            Xamarin.Forms.Device.Info = new ScreenInfo();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesStore(propertiesPath));
            DependencyService.RegisterSingleton<IProgressInterface>(new Progress(this));
            DependencyService.RegisterSingleton<IAndroidMethods>(new AndroidMethods(this));
            DependencyService.RegisterSingleton<IAdInterstitial>(new AdInterstitial(this));
            // A real platform shows each DisplayAlert as a dialog at once; here it only joins the
            // alerts list, printed under the screen text, and the page's awaited answer stays open
            // until the alert command picks a button on the oldest one.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => alerts.Add((page, args)));
            Invoke(() =>
            {
                App = new App();
                App.SendStart();
            });
            if (App == null) CloseApp();
            Settle();
        }

        void EnterMainThread()
        {
            mainThread = Thread.CurrentThread.ManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        public void Print(string line) => output.WriteLine(line);

        public void Post(Action action)
        {
            lock (queue) queue.Enqueue(action);
            posted.Set();
        }

        public void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (timers) timers.Add(new Timer { Due = Clock + interval, Interval = interval, Callback = callback, Order = timerOrder++ });
        }

        public void CloseApp()
        {
            if (!Closed) Print("(the app closes)");
            Closed = true;
        }

        /// <summary>The app goes to sleep, as when a phone leaves it, and its properties are saved.</summary>
        public void Quit()
        {
            EnterMainThread();
            Invoke(() => App.SendSleep());
            Settle();
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }

        /// <summary>Runs one command, lets pending work settle, and prints the screen.</summary>
        public void Run(string line)
        {
            EnterMainThread();
            Print("> " + line);
            line = line.Trim();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "type": Type(rest); break;
                    case "tap": Tap(rest); break;
                    case "pick": Pick(rest); break;
                    case "tab": SelectTab(rest); break;
                    case "back": Back(); break;
                    case "alert": AnswerAlert(rest); break;
                    case "wait": Wait(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture))); break;
                    case "screen": case "": break;
                    default: Print("(unknown command; use type, tap, pick, tab, back, alert, wait, screen or quit)"); break;
                }
            }
            catch (FormatException)
            {
                Print("(wait takes a number of seconds)");
            }
            Settle();
            Print(Screen());
        }

        // ---- the main-thread loop ----

        void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Print("(unhandled exception in the app: " + e.GetType().Name + ": " + e.Message + ")");
            }
        }

        bool RunOne()
        {
            Action action;
            lock (queue)
            {
                if (queue.Count == 0) return false;
                action = queue.Dequeue();
            }
            Invoke(action);
            return true;
        }

        /// <summary>
        /// Runs posted work until nothing is queued, no network call is in flight and the pages
        /// shown have had their Appearing; replies are awaited in real time.
        /// </summary>
        public void Settle()
        {
            var quiet = Stopwatch.StartNew();
            var limit = Stopwatch.StartNew();
            while (limit.Elapsed < TimeSpan.FromSeconds(60))
            {
                if (RunOne())
                {
                    quiet.Restart();
                }
                else if (HttpWatch.Active > 0)
                {
                    posted.WaitOne(5);
                    quiet.Restart();
                }
                else if (quiet.ElapsedMilliseconds < 40)
                {
                    posted.WaitOne(5);
                }
                else if (UpdateShownPages())
                {
                    quiet.Restart();
                }
                else
                {
                    return;
                }
            }
            Print("(the app is still busy after a minute)");
        }

        /// <summary>Moves the clock on, running each timer that falls due on the way.</summary>
        public void Wait(TimeSpan span)
        {
            // Timers added through AddTimer run only as this method moves the device clock, in due
            // order and ties in the order they were added, never while real time passes as on a
            // real device; a timer whose callback returns true is added again one interval after
            // its due time, so a two-second timer with wait 5 fires at 2 and 4.
            var target = Clock + span;
            while (true)
            {
                Timer next;
                lock (timers)
                {
                    next = timers.Where(t => t.Due <= target).OrderBy(t => t.Due).ThenBy(t => t.Order).FirstOrDefault();
                    if (next == null) break;
                    timers.Remove(next);
                }
                Clock = next.Due;
                bool again = false;
                Invoke(() => again = next.Callback());
                if (again) AddTimer(next.Interval, next.Callback);
                Settle();
            }
            Clock = target;
        }

        // ---- what is shown ----

        IReadOnlyList<Page> ModalStack => App.MainPage?.Navigation.ModalStack ?? new List<Page>();

        Page Top => ModalStack.Count > 0 ? ModalStack[ModalStack.Count - 1] : App.MainPage;

        /// <summary>The page shown and, inside it, the current page of each navigation or tabbed page.</summary>
        List<Page> Chain()
        {
            var chain = new List<Page>();
            for (Page page = Top; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                chain.Add(page);
            return chain;
        }

        static readonly PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled");

        bool UpdateShownPages()
        {
            if (App == null || Closed) return false;
            var chain = Chain();
            if (chain.SequenceEqual(shown)) return false;
            var left = shown.Where(p => !chain.Contains(p)).Reverse().ToList();
            shown = chain;
            foreach (var page in left)
                Invoke(page.SendDisappearing);
            foreach (var page in chain)
            {
                // On a real device a platform renderer turns IsPlatformEnabled on when it takes up
                // a page; with no renderer here, reflection sets it before Appearing is sent.
                if (!page.IsPlatformEnabled) platformEnabled.SetValue(page, true);
                Invoke(page.SendAppearing);
            }
            return true;
        }

        // ---- reading the screen ----

        class Item
        {
            public Element Element;
            public string Name;
            public string Text;
            public ListView List;
            public Cell Cell;
            public int Row;
            public int Depth;
        }

        Dictionary<object, string> Names(Page page)
        {
            var names = new Dictionary<object, string>();
            if (NameScope.GetNameScope(page) is NameScope scope)
            {
                var field = typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (var pair in (Dictionary<string, object>)field.GetValue(scope))
                    names[pair.Value] = pair.Key;
            }
            return names;
        }

        List<Item> Items()
        {
            var items = new List<Item>();
            var leaf = Chain().LastOrDefault();
            if (leaf is ContentPage content && content.Content != null)
                Walk(content.Content, Names(leaf), items, null, null, 0, 0);
            return items;
        }

        void Walk(Element element, Dictionary<object, string> names, List<Item> items, ListView list, Cell cell, int row, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            names.TryGetValue(element, out string name);
            var item = new Item { Element = element, Name = name ?? element.StyleId, List = list, Cell = cell, Row = row, Depth = depth };
            items.Add(item);
            switch (element)
            {
                case Label label:
                    item.Text = label.Text ?? label.FormattedText?.ToString();
                    return;
                case Button button:
                    item.Text = button.Text;
                    return;
                case Image image:
                    item.Text = Source(image.Source);
                    return;
                case ListView listView:
                    if (listView.Header is View header) Walk(header, names, items, list, cell, row, depth + 1);
                    var cells = listView.TemplatedItems.ToList();
                    for (int i = 0; i < cells.Count; i++)
                    {
                        // A real ListView sends ItemAppearing as each row scrolls into view, and
                        // again when it comes back; here every templated cell, however long the
                        // list, gets it once, the first time the screen is read with that cell in
                        // it, since appearedCells remembers each cell already sent.
                        if (appearedCells.Add(cells[i])) Invoke(() => listView.SendCellAppearing(cells[i]));
                        items.Add(new Item { Element = cells[i], Text = "row " + (i + 1), List = listView, Cell = cells[i], Row = i, Depth = depth + 1 });
                        if (cells[i] is ViewCell viewCell && viewCell.View != null)
                            Walk(viewCell.View, names, items, listView, cells[i], i, depth + 2);
                        else if (cells[i] is TextCell textCell)
                            items.Add(new Item { Element = textCell, Text = textCell.Text + " " + textCell.Detail, List = listView, Cell = cells[i], Row = i, Depth = depth + 2 });
                    }
                    if (listView.Footer is View footer) Walk(footer, names, items, list, cell, row, depth + 1);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, names, items, list, cell, row, depth + 1);
        }

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                default: return source?.ToString();
            }
        }

        static bool Tappable(Element element) =>
            element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        string Line(Item item)
        {
            string name = item.Name == null ? "" : " " + item.Name;
            switch (item.Element)
            {
                case Label label:
                    return "Label" + name + ": " + item.Text + (Tappable(label) ? "  (tap)" : "");
                case Button button:
                    return "[" + button.Text + "]" + name + (button.IsEnabled ? "" : " (disabled)")
                        + (button.BackgroundColor.IsDefault ? "" : " " + button.BackgroundColor.ToHex());
                case InputView input:
                    string text = (input as Entry)?.Text ?? (input as Editor)?.Text ?? (input as SearchBar)?.Text;
                    string placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder ?? (input as SearchBar)?.Placeholder;
                    if (!string.IsNullOrEmpty(text) && input is Entry entry && entry.IsPassword) text = new string('*', text.Length);
                    return input.GetType().Name + name + ": " + (string.IsNullOrEmpty(text) ? "(" + placeholder + ")" : text);
                case Image image when image.Source != null:
                    return "Image" + name + ": " + Source(image.Source) + (Tappable(image) ? "  (tap)" : "");
                case Picker picker:
                    return "Picker" + name + " " + picker.Title + ": " + string.Join(" | ", picker.Items) + "; chosen: " + (picker.SelectedIndex < 0 ? "none" : picker.Items[picker.SelectedIndex]);
                case WebView web:
                    return "WebView" + name + ": " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html);
                case AdBanner ad:
                    return "[ad slot: " + ad.Size + "]";
                case Cell _:
                    return "- " + item.Text;
                default:
                    return Tappable(item.Element) ? "(tap area" + name + ")" : null;
            }
        }

        /// <summary>The screen as text: title, tabs, toolbar, then each visible element in order.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            if (Closed)
                return "(the app is closed)";
            var chain = Chain();
            string title = null;
            for (int i = 0; i < chain.Count; i++)
            {
                bool tab = i > 0 && chain[i - 1] is TabbedPage;
                if (!tab && !string.IsNullOrEmpty(chain[i].Title)) title = chain[i].Title;
            }
            text.AppendLine("==== " + (title ?? chain.LastOrDefault()?.GetType().Name) + " ====");
            foreach (var tabbed in chain.OfType<TabbedPage>())
                text.AppendLine("Tabs: " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? "*" + c.Title + "*" : c.Title)));
            var toolbar = chain.SelectMany(p => p.ToolbarItems).ToList();
            string ItemText(ToolbarItem t) => string.IsNullOrEmpty(t.Text) ? Source(t.IconImageSource) : t.Text;
            var primary = toolbar.Where(t => t.Order != ToolbarItemOrder.Secondary).ToList();
            var menu = toolbar.Where(t => t.Order == ToolbarItemOrder.Secondary).ToList();
            if (primary.Any()) text.AppendLine("Toolbar: " + string.Join(" | ", primary.Select(ItemText)));
            if (menu.Any()) text.AppendLine("Menu: " + string.Join(" | ", menu.Select(ItemText)));
            text.AppendLine(new string('-', 40));
            foreach (var item in Items())
            {
                string line = Line(item);
                if (line != null) text.AppendLine(new string(' ', Math.Min(item.Depth, 12)) + line);
            }
            foreach (var (page, args) in alerts)
                text.AppendLine("ALERT " + args.Title + ": " + args.Message + "  " + string.Join(" ", new[] { args.Accept, args.Cancel }.Where(b => b != null).Select(b => "[" + b + "]")));
            return text.ToString().TrimEnd();
        }

        // ---- acting on it ----

        static bool Same(string a, string b) => a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>Splits "NAME TEXT" where NAME itself may hold spaces: the longest NAME that is found wins.</summary>
        (T element, string rest) Find<T>(string args, Func<Item, string, bool> matches) where T : class
        {
            var items = Items();
            for (int end = args.Length; end > 0; end = args.LastIndexOf(' ', end - 1))
            {
                string name = args.Substring(0, end);
                var found = items.FirstOrDefault(i => i.Element is T && matches(i, name));
                if (found != null) return (found.Element as T, end < args.Length ? args.Substring(end + 1) : "");
                if (end == 0) break;
            }
            return (null, null);
        }

        void Type(string args)
        {
            var (input, text) = Find<InputView>(args, (i, name) => Same(i.Name, name)
                || Same((i.Element as Entry)?.Placeholder ?? (i.Element as Editor)?.Placeholder ?? (i.Element as SearchBar)?.Placeholder, name));
            if (input == null) { Print("(no entry named " + args + ")"); return; }
            // The whole text is set in one step, so TextChanged fires once rather than per
            // keystroke as with a real keyboard, and no Focused, Unfocused or Completed event is
            // raised.
            Invoke(() =>
            {
                switch (input)
                {
                    case Entry entry: entry.Text = text; break;
                    case Editor editor: editor.Text = text; break;
                    case SearchBar bar: bar.Text = text; break;
                }
            });
        }

        void Pick(string args)
        {
            var (picker, choice) = Find<Picker>(args, (i, name) => Same(i.Name, name) || Same(((Picker)i.Element).Title, name));
            if (picker == null) { Print("(no picker named " + args + ")"); return; }
            int index = picker.Items.IndexOf(picker.Items.FirstOrDefault(x => Same(x, choice)));
            if (index < 0) { Print("(" + choice + " is not among the picker's items)"); return; }
            Invoke(() => picker.SelectedIndex = index);
        }

        /// <summary>Taps what has that name or text; "WHAT #N" taps the Nth of several alike.</summary>
        void Tap(string what)
        {
            int nth = 1;
            var numbered = System.Text.RegularExpressions.Regex.Match(what, @"^(.*) #(\d+)$");
            if (numbered.Success)
            {
                what = numbered.Groups[1].Value;
                nth = int.Parse(numbered.Groups[2].Value);
            }
            var items = Items();
            bool Matches(Item item) => Same(item.Name, what) || Same(item.Text, what)
                || items.SkipWhile(i => i != item).Skip(1).TakeWhile(i => i.Depth > item.Depth).Any(i => i.Element is Label && Same(i.Text, what));
            var target = items.Where(i => (i.Element is Button && (Same(i.Name, what) || Same(i.Text, what))) || (Tappable(i.Element) && Matches(i)))
                .Skip(nth - 1).FirstOrDefault();
            if (target?.Element is Button button)
            {
                if (button.IsEnabled) Invoke(((IButtonController)button).SendClicked);
                else Print("(the button is disabled)");
                return;
            }
            if (target != null)
            {
                var view = (View)target.Element;
                foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    Invoke(() => gesture.SendTapped(view));
                return;
            }
            var row = items.Where(i => i.Cell != null && (Same(i.Name, what) || Same(i.Text, what))).Skip(nth - 1).FirstOrDefault();
            if (row != null)
            {
                Invoke(() => row.List.NotifyRowTapped(row.Row, row.Cell));
                return;
            }
            var tool = Chain().SelectMany(p => p.ToolbarItems).FirstOrDefault(t => Same(t.Text, what) || (string.IsNullOrEmpty(t.Text) && Same(Source(t.IconImageSource), what)));
            if (tool != null)
            {
                Invoke(((IMenuItemController)tool).Activate);
                return;
            }
            Print("(nothing to tap named " + what + ")");
        }

        void SelectTab(string title)
        {
            foreach (var tabbed in Chain().OfType<TabbedPage>())
            {
                var page = tabbed.Children.FirstOrDefault(c => Same(c.Title, title));
                if (page != null) { Invoke(() => tabbed.CurrentPage = page); return; }
            }
            Print("(no tab " + title + ")");
        }

        /// <summary>The phone's back button: the page decides, else the modal page pops, else the app closes.</summary>
        void Back()
        {
            var top = Top;
            bool handled = false;
            Invoke(() => handled = top.SendBackButtonPressed());
            if (handled || Closed) return;
            if (ModalStack.Count > 0)
                Invoke(() => top.Navigation.PopModalAsync());
            else
                CloseApp();
        }

        void AnswerAlert(string button)
        {
            if (alerts.Count == 0) { Print("(no alert is shown)"); return; }
            var (page, args) = alerts[0];
            if (!Same(args.Accept, button) && !Same(args.Cancel, button)) { Print("(the alert has no button " + button + ")"); return; }
            alerts.RemoveAt(0);
            Invoke(() => args.SetResult(Same(args.Accept, button)));
        }
    }
}
