/*
 * Connects MainWindow2's markup to its code. When the markup loads, WPF calls Connect once for
 * each connection id and passes in the object created for that id. Ids 1 to 83, and several later
 * ones, attach handlers. Most go through static helper methods on CryptoHelper, OptionsWindow,
 * DefinitionManager, RoverData and RoverWindow, which also take two integer arguments. Most of the
 * remaining ids store their element in a field of this partial class. A field holds its element
 * only after the call for its id has run, so code that reads these fields depends on loading
 * having reached them.
 */
using Microsoft.Windows.Controls;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using TelraRix;

namespace Views
{
    public partial class MainWindow2 : MainWindow5, IComponentConnector
    {
        /// <summary>
        /// EditorBrowsable(Never) hides the member from IntelliSense listings, and GeneratedCode
        /// tags it for analysis tools; neither attribute changes what runs. Because the interface
        /// is implemented explicitly, Connect can only be reached through an IComponentConnector
        /// reference, not through a MainWindow2 variable.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // The switch dispatches on the id alone, and target is typed object, so each branch
            // casts it to the type that id expects. A cast to the wrong type throws
            // InvalidCastException. A null target passes a reference cast: a field branch then
            // stores null, and a branch that uses += on it throws NullReferenceException. Every
            // branch returns at once, so one call wires exactly one id and leaves every other id
            // untouched.
            switch (connectionId)
            {
                // Ids 1 to 4 are menu items that only get a click handler here. None is kept in a
                // field, so after loading these items can be reached only through a handler's
                // arguments or the element tree. Each delegate wraps an instance method, so the
                // handler runs against the MainWindow2 being loaded.
                case 1:
                    // The item is not subscribed with += on Click. Instead the item, the handler
                    // and two integers are passed to CryptoHelper.AddClickHandler, and that helper
                    // alone decides what the integers do, so read it before changing either
                    // number. Here id 1 passes OnShowAllWindowsClick with the pair 146, 231.
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnShowAllWindowsClick), 146, 231);
                    return;
                case 2:
                    // Id 2 gives its item OnCheckAppUpdateClick. Id 81 further down binds a
                    // command to CheckAppUpdateExecuted, a different method, so the menu click and
                    // the command each run their own code.
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnCheckAppUpdateClick), 295, 338);
                    return;
                case 3:
                    // Id 3 passes OnCheckDefinitionUpdatesClick to the helper. No command binding
                    // later in the switch names a definition-update method, so in this method the
                    // menu item is its only entry point.
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnCheckDefinitionUpdatesClick), 459, 446);
                    return;
                case 4:
                    // Id 4 attaches OnExitClick to a menu item, and id 34 binds a command to
                    // ExitExecuted. These two paths reach different methods, so a change to how
                    // the window exits has to cover both.
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnExitClick), 921, 1004);
                    return;
                // Ids 5 to 83 are CommandBinding objects, not visual elements. Each binding gets
                // its enable test through OptionsWindow.AddCanExecuteHandler and its action
                // through DefinitionManager.AddExecutedHandler, each call with its own pair of
                // integers. Command sources such as buttons and menu items tied to the command
                // read CanExecute to decide whether they are enabled.
                case 5:
                    // Both calls act on the same binding, which is cast twice from target, and the
                    // CanExecute handler is attached before the Executed handler. Id 5 pairs
                    // CanExecuteWhenToggled with OnAdvancedSearchExecuted, and id 42 attaches that
                    // same pair to a second binding with different integers.
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteWhenToggled), 808, 833);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnAdvancedSearchExecuted), 349, 342);
                    return;
                case 6:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnSelectionCanExecute), 306, 347);
                    // Id 6 and id 43 share OnSelectionCanExecute and OnOpenRoversExecuted. Both
                    // bindings therefore enable and act through one pair of methods, though each
                    // binding is a separate object with its own registration.
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnOpenRoversExecuted), 602, 593);
                    return;
                case 7:
                    // Id 7 pairs OnMultiSelectCanExecute with OnEditSelectedRoversExecuted. Unlike
                    // ids 5, 6 and 8 to 12, it has no repeat among ids 42 to 48, which run 5, 6,
                    // 8, 9, 10, 11, 12 in that order.
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnMultiSelectCanExecute), 434, 475);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnEditSelectedRoversExecuted), 917, 926);
                    return;
                case 8:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnHasItemsCanExecute), 100, 13);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(DeleteRover), 682, 673);
                    return;
                // Ids 9 and 10, and their repeats at 45 and 46, give start and stop separate
                // enable tests, CanStartRovers and CanStopRovers. Each command's availability
                // follows its own method, not one shared flag.
                case 9:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanStartRovers), 176, 217);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(StartAllRovers), 756, 767);
                    return;
                case 10:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanStopRovers), 870, 783);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(StopAllRovers), 817, 826);
                    return;
                // Ids 11 and 12 each pair a CanExecute method with an Executed method for moving
                // rovers up and down. Ids 47 and 48 register the same two pairs again.
                case 11:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(MoveRoversUp_OnCanExecute), 167, 206);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(MoveRoversUp_OnExecuted), 17, 26);
                    return;
                case 12:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(MoveRoversDown_OnCanExecute), 650, 739);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(MoveRoversDown_OnExecuted), 201, 194);
                    return;
                // Ids 13 to 21 connect site-search commands. Only ids 13 to 15 use matching
                // _OnCanExecute and _OnExecuted names. From id 16 on, the enable tests have other
                // names, so a command's gate and its action may sit far apart in the class. For
                // example, id 18 enables through CanExecuteEditSearch and acts through
                // OpenFourthSiteSearch_OnExecuted.
                case 13:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OpenFirstSiteSearch_OnCanExecute), 260, 365);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFirstSiteSearch_OnExecuted), 71, 76);
                    return;
                case 14:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OpenSecondSiteSearch_OnCanExecute), 993, 904);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSecondSiteSearch_OnExecuted), 45, 38);
                    return;
                case 15:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OpenThirdSiteSearch_OnCanExecute), 617, 512);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenThirdSiteSearch_OnExecuted), 912, 923);
                    return;
                case 16:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteSearchCommand), 572, 597);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteRoverSearchCommand), 801, 810);
                    return;
                case 17:
                    // Id 17 enables through CanExecuteRefreshCommand and acts through
                    // ExecuteGoogleSearchCommand. To learn when this command is available, read
                    // the first method; to learn what it does, read the second.
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRefreshCommand), 1018, 915);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteGoogleSearchCommand), 335, 324);
                    return;
                case 18:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteEditSearch), 499, 410);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFourthSiteSearch_OnExecuted), 731, 720);
                    return;
                case 19:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRemoveSearch), 250, 147);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFifthSiteSearch_OnExecuted), 906, 897);
                    return;
                case 20:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteStartSearch), 808, 833);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSixthSiteSearch_OnExecuted), 975, 964);
                    return;
                case 21:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteStopSearch), 653, 740);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSeventhSiteSearch_OnExecuted), 233, 226);
                    return;
                // Ids 22 to 26 cover rerunning a search, getting more results, starting a
                // download, showing details and marking selected items finished. Ids 54 to 58
                // register the same five pairs, in the same order, on a second set of bindings.
                case 22:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteSelectedSearch), 736, 649);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(RerunSelectedSearchExecuted), 212, 223);
                    return;
                case 23:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteNextPage), 887, 798);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(GetMoreResultsExecuted), 818, 825);
                    return;
                case 24:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteStartDownload), 854, 831);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteStartDownload), 323, 328);
                    return;
                case 25:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteShowDetails), 143, 230);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteShowDetails), 903, 908);
                    return;
                case 26:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteMarkSelectedFinished), 592, 569);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteMarkSelectedFinished), 529, 538);
                    return;
                // Id 27 pairs OnRoverCanExecute with OnShowDebugExecuted, and id 28 pairs
                // OnRoverCountCanExecute with OnRefreshExecuted. Neither pair appears again
                // anywhere in the switch.
                case 27:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnRoverCanExecute), 1023, 918);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnShowDebugExecuted), 980, 991);
                    return;
                case 28:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnRoverCountCanExecute), 61, 84);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnRefreshExecuted), 39, 44);
                    return;
                // Ids 29 to 33 run OpenRoverFileExecuted, ImportRoverFilesExecuted, SaveExecuted,
                // SaveAsExecuted and OpenFilterWindowExecuted. Id 31 is gated by
                // CanExecuteHasRovers and id 33 by CanExecuteWhenRoversExist. These are two
                // separate methods, so each gate changes only its own command.
                case 29:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnEnabledCanExecute), 997, 908);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenRoverFileExecuted), 990, 981);
                    return;
                case 30:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteSelectionCommand), 676, 717);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ImportRoverFilesExecuted), 74, 65);
                    return;
                case 31:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteHasRovers), 326, 303);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(SaveExecuted), 414, 405);
                    return;
                case 32:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRefreshAll), 303, 326);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(SaveAsExecuted), 920, 915);
                    return;
                case 33:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteWhenRoversExist), 800, 841);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFilterWindowExecuted), 529, 538);
                    return;
                // Id 34 gates ExitExecuted with CanExecuteAlways. Whatever that method sets is the
                // only condition on this binding's action.
                case 34:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteAlways), 607, 566);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExitExecuted), 99, 104);
                    return;
                // Ids 35 to 38 connect ExecuteShowTorrentsView, ExecuteShowSearchView,
                // ToggleStatusBar and ToggleLeftSidebar. Each sits behind its own CanExecute
                // method, and none of these pairs is registered a second time.
                case 35:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRefresh), 418, 459);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteShowTorrentsView), 393, 386);
                    return;
                case 36:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteShowSearch), 432, 473);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteShowSearchView), 294, 301);
                    return;
                case 37:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanToggleStatusBar), 972, 933);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ToggleStatusBar), 919, 924);
                    return;
                case 38:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanToggleLeftSidebar), 163, 202);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ToggleLeftSidebar), 957, 950);
                    return;
                // Ids 39 to 41 concern button size. Id 39 gates OnExecuteEnlargeButtons with
                // OnCanExecuteGrowButtons. Id 40 gates DecreaseButtonSizeExecuted with
                // OnCanExecuteShrinkButtons. Id 41 gates IncreaseButtonSizeExecuted with
                // CanExecuteDecreaseButtonSize. When tracing one of these, follow the handler that
                // is actually attached.
                case 39:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteGrowButtons), 305, 344);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteEnlargeButtons), 438, 445);
                    return;
                case 40:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteShrinkButtons), 338, 315);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(DecreaseButtonSizeExecuted), 466, 473);
                    return;
                case 41:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteDecreaseButtonSize), 241, 152);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(IncreaseButtonSizeExecuted), 670, 661);
                    return;
                // Ids 42 to 48 repeat the handler pairs of ids 5, 6 and 8 to 12 on a second set of
                // bindings, each with different integers. A change to any of those handler methods
                // affects both bindings that use it.
                case 42:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteWhenToggled), 926, 1015);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnAdvancedSearchExecuted), 737, 746);
                    return;
                case 43:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnSelectionCanExecute), 319, 342);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnOpenRoversExecuted), 43, 32);
                    return;
                case 44:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnHasItemsCanExecute), 801, 840);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(DeleteRover), 38, 45);
                    return;
                case 45:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanStartRovers), 273, 376);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(StartAllRovers), 460, 455);
                    return;
                case 46:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanStopRovers), 758, 671);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(StopAllRovers), 284, 279);
                    return;
                case 47:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(MoveRoversUp_OnCanExecute), 230, 143);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(MoveRoversUp_OnExecuted), 733, 726);
                    return;
                case 48:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(MoveRoversDown_OnCanExecute), 648, 737);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(MoveRoversDown_OnExecuted), 239, 228);
                    return;
                // Id 49 gates DeleteSelectedSearch with CanExecuteDeleteSearch. Ids 50 to 53
                // connect AddSearchExecuted, InsertEpisodeExecuted, NextEpisodeExecuted and
                // NextSeasonExecuted. Each of these five pairs appears only once in the switch.
                case 49:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteDeleteSearch), 954, 979);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(DeleteSelectedSearch), 840, 835);
                    return;
                case 50:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanAddPreviousSeason), 435, 474);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(AddSearchExecuted), 357, 366);
                    return;
                case 51:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanInsertPreviousEpisode), 211, 186);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(InsertEpisodeExecuted), 754, 761);
                    return;
                case 52:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanGoToNextEpisode), 928, 969);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(NextEpisodeExecuted), 773, 782);
                    return;
                case 53:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanGoToNextSeason), 471, 446);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(NextSeasonExecuted), 298, 289);
                    return;
                // Ids 54 to 58 match ids 22 to 26 handler for handler and in the same order, but
                // with their own integer pairs. Each of those five commands is therefore bound
                // twice.
                case 54:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteSelectedSearch), 580, 557);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(RerunSelectedSearchExecuted), 104, 99);
                    return;
                case 55:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteNextPage), 816, 857);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(GetMoreResultsExecuted), 127, 116);
                    return;
                case 56:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteStartDownload), 757, 668);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteStartDownload), 558, 549);
                    return;
                case 57:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteShowDetails), 652, 741);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteShowDetails), 210, 217);
                    return;
                case 58:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OnCanExecuteMarkSelectedFinished), 857, 816);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteMarkSelectedFinished), 680, 675);
                    return;
                // Id 59 connects the plugins command. Ids 60 to 68 then repeat the pairs of ids 13
                // to 21 in order: id 60 matches id 13, id 63 matches id 16, and id 68 matches id
                // 21.
                case 59:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecutePluginsCommand), 512, 617);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecutePluginsCommand), 590, 581);
                    return;
                case 60:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OpenFirstSiteSearch_OnCanExecute), 600, 561);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFirstSiteSearch_OnExecuted), 757, 766);
                    return;
                case 61:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OpenSecondSiteSearch_OnCanExecute), 751, 646);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSecondSiteSearch_OnExecuted), 569, 562);
                    return;
                case 62:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(OpenThirdSiteSearch_OnCanExecute), 849, 824);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenThirdSiteSearch_OnExecuted), 981, 990);
                    return;
                case 63:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteSearchCommand), 659, 762);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteRoverSearchCommand), 147, 152);
                    return;
                case 64:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRefreshCommand), 63, 86);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteGoogleSearchCommand), 238, 229);
                    return;
                case 65:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteEditSearch), 270, 359);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFourthSiteSearch_OnExecuted), 948, 959);
                    return;
                case 66:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRemoveSearch), 3, 106);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFifthSiteSearch_OnExecuted), 488, 483);
                    return;
                case 67:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteStartSearch), 3, 106);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSixthSiteSearch_OnExecuted), 1004, 999);
                    return;
                case 68:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteStopSearch), 254, 151);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSeventhSiteSearch_OnExecuted), 510, 501);
                    return;
                // Ids 69 to 83 each register a pair used nowhere else in the switch. Their actions
                // are tools, about window, event log, purchase dialog, settings, support window,
                // window lookup, help, home page, FAQ, bug report, feature request, app update
                // check, update display and services.
                case 69:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteToolsCommand), 765, 660);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteToolsCommand), 152, 147);
                    return;
                case 70:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteSupportWindow), 266, 355);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenAboutWindowExecuted), 21, 30);
                    return;
                case 71:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteAboutWindow), 486, 399);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenEventLogExecuted), 697, 690);
                    return;
                case 72:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRoverCommand), 245, 156);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ShowPurchaseDialogExecuted), 145, 154);
                    return;
                // Here too, the gate's name follows a neighbouring action. Id 72 runs
                // ShowPurchaseDialogExecuted behind CanExecuteRoverCommand, and id 73 runs
                // ShowSettingsExecuted behind CanExecutePurchaseDialog.
                case 73:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecutePurchaseDialog), 726, 703);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ShowSettingsExecuted), 199, 204);
                    return;
                case 74:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteEnabledCommand), 656, 761);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenSupportWindowExecuted), 20, 31);
                    return;
                case 75:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteCheckConnection), 900, 1005);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(FindAndShowWindowExecuted), 991, 980);
                    return;
                case 76:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteHelp), 751, 646);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenHelpExecuted), 363, 352);
                    return;
                case 77:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteStatusPage), 239, 134);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenHomePageExecuted), 702, 693);
                    return;
                case 78:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteFaq), 630, 543);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFaqExecuted), 666, 657);
                    return;
                case 79:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteBugReport), 929, 968);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenBugReportExecuted), 971, 960);
                    return;
                case 80:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteFeatureRequest), 114, 27);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(OpenFeatureRequestExecuted), 324, 335);
                    return;
                case 81:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteRefreshRover), 234, 131);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(CheckAppUpdateExecuted), 342, 349);
                    return;
                case 82:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteAccount), 857, 816);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ShowUpdateExecuted), 892, 887);
                    return;
                case 83:
                    global::Views.OptionsWindow.AddCanExecuteHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.CanExecuteRoutedEventHandler(CanExecuteShowSettings), 124, 21);
                    TelraRix.DefinitionManager.AddExecutedHandler((System.Windows.Input.CommandBinding)target, new System.Windows.Input.ExecutedRoutedEventHandler(ExecuteShowServices), 269, 262);
                    return;
                // From id 84 on, most ids store an element in a field of this partial class. The
                // cast checks that the markup declared the element with the expected type. Until
                // its id is connected, a field does not refer to this element.
                case 84:
                    this.MainGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 85:
                    this.MainMenu = (System.Windows.Controls.Menu)target;
                    return;
                // Ids 86 to 95 store menu items and a separator, with no handler attached in this
                // method. These fields are the only references this method keeps to those
                // elements.
                case 86:
                    this.TorrentsViewMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 87:
                    this.SearchViewMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 88:
                    this.StatusBarMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 89:
                    this.LeftSidebarMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 90:
                    this.ExitMenuItem3 = (System.Windows.Controls.MenuItem)target;
                    return;
                case 91:
                    this.SettingsMenuItem2 = (System.Windows.Controls.MenuItem)target;
                    return;
                case 92:
                    this.MenuSeparator2 = (System.Windows.Controls.Separator)target;
                    return;
                case 93:
                    this.ImportMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 94:
                    this.ExportMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 95:
                    this.RefreshMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 96:
                    this.ContentGrid2 = (System.Windows.Controls.Grid)target;
                    return;
                // mainGrid at id 97 and MainGrid at id 84 are two distinct fields, because C#
                // names are case-sensitive. Each holds its own Grid, so an edit must pick the
                // right one.
                case 97:
                    this.mainGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 98:
                    // DetailGrid at id 98 and DetailsGrid at id 99 differ by one letter, and
                    // DetailsGrid2 follows at id 213. All three are separate fields holding
                    // separate Grid elements.
                    this.DetailGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 99:
                    this.DetailsGrid = (System.Windows.Controls.Grid)target;
                    return;
                // PagesPerClickMenuItem is stored at id 100. The four items that follow it, at ids
                // 101 to 104, are not stored, and each gets OnResultsPerPageChanged.
                case 100:
                    this.PagesPerClickMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                // All four items share OnResultsPerPageChanged, so that method cannot tell them
                // apart by a field reference; it has only what the event passes in. Each item
                // passes its own integer pair to the helper.
                case 101:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnResultsPerPageChanged), 555, 606);
                    return;
                case 102:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnResultsPerPageChanged), 671, 746);
                    return;
                case 103:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnResultsPerPageChanged), 979, 934);
                    return;
                case 104:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnResultsPerPageChanged), 347, 302);
                    return;
                // Ids 105 to 108 store the filter, add, plugins-toolbar and search-provider menu
                // items. None of them gets a handler in this method.
                case 105:
                    this.FilterMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 106:
                    this.AddMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 107:
                    this.PluginsToolbarMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 108:
                    this.SearchProviderMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                // Ids 109 to 119 give eleven unstored menu items the same OnSearchSourceSelected
                // handler. Since one method serves them all, it has to work out which source was
                // chosen from its event arguments.
                case 109:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 939, 990);
                    return;
                case 110:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 359, 274);
                    return;
                case 111:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 323, 310);
                    return;
                case 112:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 578, 567);
                    return;
                case 113:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 270, 379);
                    return;
                case 114:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 53, 64);
                    return;
                case 115:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 323, 310);
                    return;
                case 116:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 703, 714);
                    return;
                case 117:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 255, 138);
                    return;
                case 118:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 459, 446);
                    return;
                case 119:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 514, 631);
                    return;
                // Ids 120 to 124 store more toolbar menu items and a separator. menuSeparator here
                // and MenuSeparator at id 140 are separate fields that differ only in letter case.
                case 120:
                    this.ToolsToolbarMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 121:
                    this.SettingsMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 122:
                    this.TrayMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                case 123:
                    this.menuSeparator = (System.Windows.Controls.Separator)target;
                    return;
                case 124:
                    this.AboutMenuItem = (System.Windows.Controls.MenuItem)target;
                    return;
                // Id 125 stores the Border first and then passes that field to
                // RoverWindow.AddLeftButtonHandler with OnPopupBorderClick. Because the field is
                // assigned before the call, the helper and any later code refer to the same
                // object.
                case 125:
                    this.StatusBorder = (System.Windows.Controls.Border)target;
                    global::Views.RoverWindow.AddLeftButtonHandler(this.StatusBorder, new System.Windows.Input.MouseButtonEventHandler(OnPopupBorderClick), 43, 54);
                    return;
                case 126:
                    this.TitleTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;
                case 127:
                    this.AccountContextMenu = (System.Windows.Controls.ContextMenu)target;
                    return;
                // Ids 127 to 131 store a ContextMenu, three menu items and a separator. Ids 128,
                // 130 and 131 also pass the freshly stored field, not another cast of target, to
                // CryptoHelper.AddClickHandler.
                case 128:
                    this.DefinitionManagerMenuItem = (System.Windows.Controls.MenuItem)target;
                    global::Views.CryptoHelper.AddClickHandler(this.DefinitionManagerMenuItem, new System.Windows.RoutedEventHandler(OnDefinitionManagerClick), 362, 287);
                    return;
                case 129:
                    this.ContextSeparator = (System.Windows.Controls.Separator)target;
                    return;
                case 130:
                    this.ChangePasswordMenuItem = (System.Windows.Controls.MenuItem)target;
                    // The field named ChangePasswordMenuItem gets the OnChangePasswordClick handler. Go by the
                    // handler, not the field name, when tracing what this item does.
                    global::Views.CryptoHelper.AddClickHandler(this.ChangePasswordMenuItem, new System.Windows.RoutedEventHandler(OnChangePasswordClick), 303, 346);
                    return;
                case 131:
                    this.LogOffMenuItem = (System.Windows.Controls.MenuItem)target;
                    global::Views.CryptoHelper.AddClickHandler(this.LogOffMenuItem, new System.Windows.RoutedEventHandler(OnLogOffClick), 196, 177);
                    return;
                // Id 132 is a TextBlock that is never stored but gets three handlers: mouse enter
                // and mouse leave through RoverData helpers, then a left-button handler through
                // RoverWindow. Target is cast once per call, so if it is not a TextBlock the first
                // cast throws and none of the three is attached.
                case 132:
                    TelraRix.RoverData.AddMouseEnterHandler((System.Windows.Controls.TextBlock)target, new System.Windows.Input.MouseEventHandler(OnLinkMouseEnter), 663, 720);
                    TelraRix.RoverData.AddMouseLeaveHandler((System.Windows.Controls.TextBlock)target, new System.Windows.Input.MouseEventHandler(OnLinkMouseLeave), 248, 212);
                    global::Views.RoverWindow.AddLeftButtonHandler((System.Windows.Controls.TextBlock)target, new System.Windows.Input.MouseButtonEventHandler(OnHomeLinkClick), 325, 344);
                    return;
                // Ids 133 to 146 store a grid, two toolbars, several buttons and a separator. None
                // of them gets a handler in this method.
                case 133:
                    this.ButtonGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 134:
                    this.MainToolBar = (System.Windows.Controls.ToolBar)target;
                    return;
                case 135:
                    this.AddButton = (System.Windows.Controls.Button)target;
                    return;
                case 136:
                    this.RemoveButton = (System.Windows.Controls.Button)target;
                    return;
                case 137:
                    this.SearchButton = (System.Windows.Controls.Button)target;
                    return;
                case 138:
                    this.PrimaryButton = (System.Windows.Controls.Button)target;
                    return;
                case 139:
                    this.CancelButton2 = (System.Windows.Controls.Button)target;
                    return;
                case 140:
                    this.MenuSeparator = (System.Windows.Controls.Separator)target;
                    return;
                case 141:
                    this.ClearButton3 = (System.Windows.Controls.Button)target;
                    return;
                case 142:
                    this.ExitButton = (System.Windows.Controls.Button)target;
                    return;
                case 143:
                    this.PluginsToolBar = (System.Windows.Controls.ToolBar)target;
                    return;
                case 144:
                    this.FilterButton = (System.Windows.Controls.Button)target;
                    return;
                case 145:
                    this.SortButton = (System.Windows.Controls.Button)target;
                    return;
                case 146:
                    this.ColumnButton = (System.Windows.Controls.Button)target;
                    return;
                // Id 147 stores SearchProviderMenuItem2. Ids 148 to 158 then give eleven more
                // unstored items OnSearchSourceSelected, the same handler as ids 109 to 119, so
                // twenty-two items in all lead to that one method.
                case 147:
                    this.SearchProviderMenuItem2 = (System.Windows.Controls.MenuItem)target;
                    return;
                case 148:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 373, 256);
                    return;
                case 149:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 612, 529);
                    return;
                case 150:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 605, 552);
                    return;
                case 151:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 817, 836);
                    return;
                case 152:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 37, 80);
                    return;
                case 153:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 965, 944);
                    return;
                case 154:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 810, 863);
                    return;
                case 155:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 144, 229);
                    return;
                case 156:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 864, 789);
                    return;
                case 157:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 377, 268);
                    return;
                case 158:
                    global::Views.CryptoHelper.AddClickHandler((System.Windows.Controls.MenuItem)target, new System.Windows.RoutedEventHandler(OnSearchSourceSelected), 21, 96);
                    return;
                // Ids 159 to 170 store a third toolbar, buttons, text boxes, a combo box and
                // panels. SearchTextBox here is separate from FindTextBox at id 250, and only
                // FindTextBox gets text and key handlers in this method.
                case 159:
                    this.ToolsToolBar = (System.Windows.Controls.ToolBar)target;
                    return;
                case 160:
                    this.ClearButton2 = (System.Windows.Controls.Button)target;
                    return;
                case 161:
                    this.ApplyButton = (System.Windows.Controls.Button)target;
                    return;
                case 162:
                    this.CancelButton = (System.Windows.Controls.Button)target;
                    return;
                case 163:
                    this.SearchTextBox = (System.Windows.Controls.TextBox)target;
                    return;
                case 164:
                    this.CategoryComboBox = (System.Windows.Controls.ComboBox)target;
                    return;
                case 165:
                    this.QuickAddButton = (System.Windows.Controls.Button)target;
                    return;
                case 166:
                    this.FooterGrid = (System.Windows.Controls.Grid)target;
                    return;
                // HoverBubbleControl is typed TelraRix.HoverBubble, not a WPF control type. The
                // cast succeeds only if the markup element is that type or derives from it.
                case 167:
                    this.HoverBubbleControl = (TelraRix.HoverBubble)target;
                    return;
                case 168:
                    this.NoteTextBox = (System.Windows.Controls.TextBox)target;
                    return;
                case 169:
                    this.DownloadsPanel = (System.Windows.Controls.StackPanel)target;
                    return;
                case 170:
                    this.DownloadsLeftText = (System.Windows.Controls.TextBlock)target;
                    return;
                // Id 171 is an Image given OnHomePageClick through
                // RoverWindow.AddLeftButtonHandler. Id 132's TextBlock gets OnHomeLinkClick, which
                // is a different method.
                case 171:
                    global::Views.RoverWindow.AddLeftButtonHandler((System.Windows.Controls.Image)target, new System.Windows.Input.MouseButtonEventHandler(OnHomePageClick), 457, 468);
                    return;
                // Ids 172 to 177 subscribe directly with += to MouseLeftButtonUp, with no helper
                // and no integers. The handler runs when the left button is released over the
                // element, not when it is pressed. Because the cast is to UIElement, any element
                // type in the markup is accepted.
                case 172:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnForumsClick);
                    return;
                case 173:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnContactClick);
                    return;
                case 174:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFacebookClick);
                    return;
                case 175:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnTwitterClick);
                    return;
                case 176:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnYoutubeClick);
                    return;
                case 177:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnAlternativeToClick);
                    return;
                case 178:
                    this.ProgressPanel = (System.Windows.Controls.StackPanel)target;
                    return;
                case 179:
                    // DonateImage is stored and then subscribed through the field. The cast to
                    // UIElement is an upcast, so it cannot fail once the Image cast has succeeded.
                    this.DonateImage = (System.Windows.Controls.Image)target;
                    ((System.Windows.UIElement)this.DonateImage).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnPayPalClick);
                    return;
                case 180:
                    this.ContentGrid3 = (System.Windows.Controls.Grid)target;
                    return;
                case 181:
                    this.LeftSidebarPanel = (System.Windows.Controls.Grid)target;
                    return;
                // Ids 182 to 184 reuse OnFacebookClick, OnTwitterClick and OnYoutubeClick from ids
                // 174 to 176. Two elements lead to each of these methods, so editing one method
                // changes both places.
                case 182:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFacebookClick);
                    return;
                case 183:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnTwitterClick);
                    return;
                case 184:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnYoutubeClick);
                    return;
                case 185:
                    // LogoImage gets OnPayPalClick, the same method as DonateImage at id 179, so
                    // clicking either image runs the same code.
                    this.LogoImage = (System.Windows.Controls.Image)target;
                    ((System.Windows.UIElement)this.LogoImage).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnPayPalClick);
                    return;
                case 186:
                    this.ContentGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 187:
                    this.FilterTextBox = (System.Windows.Controls.TextBox)target;
                    return;
                case 188:
                    this.ClearFilterTextButton = (System.Windows.Controls.Button)target;
                    return;
                case 189:
                    this.FilterExpander = (System.Windows.Controls.Expander)target;
                    return;
                case 190:
                    this.FilterToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
                    return;
                case 191:
                    // MatchAllRadio and MatchAnyRadio are stored separately, and nothing in this
                    // method reacts when either one is checked.
                    this.MatchAllRadio = (System.Windows.Controls.RadioButton)target;
                    return;
                case 192:
                    this.MatchAnyRadio = (System.Windows.Controls.RadioButton)target;
                    return;
                case 193:
                    // RoverListBox at id 193 and RoverListBox2 at id 214 are separate ListBox
                    // fields. Ids 194 to 199 alternate an Expander with a ListBox.
                    this.RoverListBox = (System.Windows.Controls.ListBox)target;
                    return;
                case 194:
                    this.StatusExpander = (System.Windows.Controls.Expander)target;
                    return;
                case 195:
                    this.StatusListBox = (System.Windows.Controls.ListBox)target;
                    return;
                case 196:
                    this.ActionExpander = (System.Windows.Controls.Expander)target;
                    return;
                case 197:
                    this.ActionList = (System.Windows.Controls.ListBox)target;
                    return;
                case 198:
                    this.TimingExpander = (System.Windows.Controls.Expander)target;
                    return;
                case 199:
                    this.TimingListBox = (System.Windows.Controls.ListBox)target;
                    return;
                case 200:
                    // Ids 200 to 205 store six TelraRix.FilterItem objects with no handlers. The
                    // markup must declare each one as FilterItem or a subtype, or the cast throws.
                    this.FinishedFilter = (TelraRix.FilterItem)target;
                    return;
                case 201:
                    this.WaitingFilter = (TelraRix.FilterItem)target;
                    return;
                case 202:
                    this.NewFilter = (TelraRix.FilterItem)target;
                    return;
                case 203:
                    this.CurrentFilter = (TelraRix.FilterItem)target;
                    return;
                case 204:
                    this.LateFilter = (TelraRix.FilterItem)target;
                    return;
                case 205:
                    this.VeryLateFilter = (TelraRix.FilterItem)target;
                    return;
                case 206:
                    this.CategoryExpander = (System.Windows.Controls.Expander)target;
                    return;
                case 207:
                    this.CategoryFilterListBox = (System.Windows.Controls.ListBox)target;
                    return;
                case 208:
                    // ColorSplitter here and ContentSplitter at id 228 are GridSplitters, which
                    // let the user resize neighbouring grid rows or columns by dragging. This
                    // method only keeps references to them.
                    this.ColorSplitter = (System.Windows.Controls.GridSplitter)target;
                    return;
                case 209:
                    this.ColorGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 210:
                    // RowDefinition is not a UIElement, but the switch connects it like any other
                    // object. Keeping TopRowDefinition and BottomRowDefinition in fields gives
                    // code direct access to their Height.
                    this.TopRowDefinition = (System.Windows.Controls.RowDefinition)target;
                    return;
                case 211:
                    this.BottomRowDefinition = (System.Windows.Controls.RowDefinition)target;
                    return;
                case 212:
                    this.ActionGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 213:
                    this.DetailsGrid2 = (System.Windows.Controls.Grid)target;
                    return;
                case 214:
                    this.RoverListBox2 = (System.Windows.Controls.ListBox)target;
                    return;
                case 215:
                    this.RoversGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 216:
                    // RoversDataGrid uses the DataGrid from Microsoft.Windows.Controls, not
                    // System.Windows.Controls.DataGrid. The two types are unrelated, so the markup
                    // must use the former or the cast throws. TorrentGrid at id 248 uses the same
                    // type.
                    this.RoversDataGrid = (Microsoft.Windows.Controls.DataGrid)target;
                    return;
                case 217:
                    this.DataGridHost = (System.Windows.Controls.Grid)target;
                    return;
                case 218:
                    this.ButtonToolBarTop = (System.Windows.Controls.ToolBar)target;
                    return;
                case 219:
                    this.RoverAddButton = (System.Windows.Controls.Button)target;
                    return;
                case 220:
                    this.ActionButton = (System.Windows.Controls.Button)target;
                    return;
                case 221:
                    this.RoverEditButton = (System.Windows.Controls.Button)target;
                    return;
                case 222:
                    this.RoverCopyButton = (System.Windows.Controls.Button)target;
                    return;
                case 223:
                    this.RoverExportButton = (System.Windows.Controls.Button)target;
                    return;
                case 224:
                    this.SearchComboBox = (System.Windows.Controls.ComboBox)target;
                    return;
                case 225:
                    // Ids 225 to 227 store three TextBlocks for counts and status text. These
                    // fields are the only references this method keeps to them.
                    this.TorrentCountText = (System.Windows.Controls.TextBlock)target;
                    return;
                case 226:
                    this.StatusTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;
                case 227:
                    this.TorrentStatusText = (System.Windows.Controls.TextBlock)target;
                    return;
                case 228:
                    this.ContentSplitter = (System.Windows.Controls.GridSplitter)target;
                    return;
                case 229:
                    this.ButtonToolBarBottom = (System.Windows.Controls.ToolBar)target;
                    return;
                case 230:
                    this.SaveButton = (System.Windows.Controls.Button)target;
                    return;
                case 231:
                    this.TorrentDetailsGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 232:
                    this.TorrentFooterGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 233:
                    this.TorrentHeaderGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 234:
                    this.FilesGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 235:
                    // PagesPerClickMenuItem2 mirrors id 100. Its four unstored items at ids 236 to
                    // 239 also lead to OnResultsPerPageChanged, so eight items in all reach that
                    // method.
                    this.PagesPerClickMenuItem2 = (System.Windows.Controls.MenuItem)target;
                    return;
                // Ids 236 to 239 subscribe to Click directly with +=, while ids 101 to 104 reach
                // the same OnResultsPerPageChanged through CryptoHelper.AddClickHandler with
                // integer pairs. With this direct subscription, the handler's sender is the
                // clicked item itself.
                case 236:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(OnResultsPerPageChanged);
                    return;
                case 237:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(OnResultsPerPageChanged);
                    return;
                case 238:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(OnResultsPerPageChanged);
                    return;
                case 239:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(OnResultsPerPageChanged);
                    return;
                // Ids 240 to 245 store the files buttons, an icon Path from System.Windows.Shapes,
                // a progress bar and a path text box. FilesIconPath is a shape, so its geometry
                // and fill are reachable through this field.
                case 240:
                    this.FilesButton = (System.Windows.Controls.Button)target;
                    return;
                case 241:
                    this.FilesIconPath = (System.Windows.Shapes.Path)target;
                    return;
                case 242:
                    this.FilesOpenButton = (System.Windows.Controls.Button)target;
                    return;
                case 243:
                    this.FilesSaveButton = (System.Windows.Controls.Button)target;
                    return;
                case 244:
                    this.SearchProgressBar = (System.Windows.Controls.ProgressBar)target;
                    return;
                case 245:
                    this.FilesPathTextBox = (System.Windows.Controls.TextBox)target;
                    return;
                case 246:
                    // Checked and Unchecked go to separate methods, so each change between those
                    // two states runs exactly one of them. If the box is three-state and becomes
                    // indeterminate, WPF raises Indeterminate instead; nothing here subscribes to
                    // it, so neither method runs.
                    this.HideFinishedCheckBox = (System.Windows.Controls.CheckBox)target;
                    this.HideFinishedCheckBox.Checked += new System.Windows.RoutedEventHandler(OnHideFinishedChecked);
                    this.HideFinishedCheckBox.Unchecked += new System.Windows.RoutedEventHandler(OnShowFinishedChecked);
                    return;
                case 247:
                    this.HideBannedCheckBox = (System.Windows.Controls.CheckBox)target;
                    // Same pattern as HideFinishedCheckBox, with the banned handlers in place of the
                    // finished ones.
                    this.HideBannedCheckBox.Checked += new System.Windows.RoutedEventHandler(OnHideBannedChecked);
                    this.HideBannedCheckBox.Unchecked += new System.Windows.RoutedEventHandler(OnShowBannedChecked);
                    return;
                case 248:
                    this.TorrentGrid = (Microsoft.Windows.Controls.DataGrid)target;
                    return;
                case 249:
                    this.FindBorder = (System.Windows.Controls.Border)target;
                    return;
                // TextChanged fires on every change to the text, whether typed, pasted or set by
                // code. KeyUp fires on each key release, even for keys such as the arrows that
                // leave the text unchanged. For a typed character TextChanged comes first, so
                // OnFindTextKeyUp sees the text already updated.
                case 250:
                    this.FindTextBox = (System.Windows.Controls.TextBox)target;
                    this.FindTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnSearchTextChanged2);
                    this.FindTextBox.KeyUp += new System.Windows.Input.KeyEventHandler(OnFindTextKeyUp);
                    return;
                case 251:
                    // BusyGrid, BusyText and GettingPreparedGrid are stored without handlers.
                    // Whatever they show is driven through these fields, not from this method.
                    this.BusyGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 252:
                    this.BusyText = (System.Windows.Controls.TextBlock)target;
                    return;
                case 253:
                    this.GettingPreparedGrid = (System.Windows.Controls.Grid)target;
                    return;
                // Ids 254 to 262 give nine unstored elements their own MouseLeftButtonUp handlers,
                // first to ninth. Unlike the shared search-source handler, each element maps to
                // exactly one method, so its handler is known from which method runs.
                case 254:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFirstTrackerLinkClick);
                    return;
                case 255:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnSecondTrackerLinkClick);
                    return;
                case 256:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnThirdTrackerLinkClick);
                    return;
                case 257:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFourthTrackerLinkClick);
                    return;
                case 258:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnFifthTrackerLinkClick);
                    return;
                case 259:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnSixthTrackerLinkClick);
                    return;
                case 260:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnSeventhTrackerLinkClick);
                    return;
                case 261:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnEighthTrackerLinkClick);
                    return;
                case 262:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnNinthTrackerLinkClick);
                    return;
                // Id 263 stores GettingPreparedCheckBox and attaches no handler, so ticking the
                // box runs nothing connected here.
                case 263:
                    this.GettingPreparedCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;
                // The target is cast to Button, and its Click runs
                // OnGettingPreparedCheckBoxChanged. That method runs when the button is pressed
                // and released, not when the checkbox at id 263 changes.
                case 264:
                    ((System.Windows.Controls.Button)target).Click += new System.Windows.RoutedEventHandler(OnGettingPreparedCheckBoxChanged);
                    return;
                case 265:
                    this.QuickStartGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 266:
                    // HelpBrowser is a WebBrowser control. The field only holds the reference, and
                    // no navigation starts in this method.
                    this.HelpBrowser = (System.Windows.Controls.WebBrowser)target;
                    return;
                case 267:
                    ((System.Windows.UIElement)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnOpenInInternetExplorerClick);
                    return;
                case 268:
                    this.HelpShowCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;
                // Ids 268 and 269 repeat the pattern of ids 263 and 264: HelpShowCheckBox is
                // stored with no handler, and a Button's Click runs OnQuickStartCheckBoxChanged.
                case 269:
                    ((System.Windows.Controls.Button)target).Click += new System.Windows.RoutedEventHandler(OnQuickStartCheckBoxChanged);
                    return;
                default:
                    // Any id not listed falls here, including 0, negative values and anything
                    // above 269, and sets isLoaded2 to true without touching target. Connect never
                    // throws for an unknown id, and no listed case sets isLoaded2, so within this
                    // method the flag becomes true only when an unlisted id is passed.
                    this.isLoaded2 = true;
                    return;
            }
        }
    }
}
