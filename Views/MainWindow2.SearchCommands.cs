/*
 * Routed-command handlers for the main window's search controls. Each CanExecute handler enables
 * its command from the current selection in RoversDataGrid or SearchComboBox, and each Executed
 * handler acts on that selection. The site handlers open one browser link for each selected rover,
 * built from its Search text. The delete handler removes the selected search from the selected
 * rover and then moves the combo box selection. Rerun and more-results pass the selected search to
 * AppActions.
 */
namespace Views
{
public partial class MainWindow2
	{
	#region  EVENT HANDLERS
	/// <summary>
	/// Enabled when at least one row is selected; the null check covers calls made while
	/// RoversDataGrid is not yet set.
	/// </summary>
	private void CanExecuteEditSearch(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
	
	if(RoversDataGrid!=null && RoversDataGrid.SelectedItems.Count>=1){
	e.CanExecute=true;
	}else{
	e.CanExecute=false;
	}
	e.Handled=true;
	}

	private void OpenFourthSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	// One link is opened for each selected row, so selecting three rovers opens three links.
	foreach(TelraRix.RoverData data in RoversDataGrid.SelectedItems){
	// The link is a fixed TrackerData prefix followed by the row's Search text after
	// NullableBoolToIntConverter.ReplaceSafely, called with two further TrackerData strings and
	// the arguments shown.
	AppActions.OpenLinkInBrowser(TelraRix.TrackerData.DecryptString3(1354512677)+NullableBoolToIntConverter.ReplaceSafely(data.Search,TelraRix.TrackerData.DecryptString2(1140769486),TelraRix.TrackerData.DecodeString4(1906302413),true,991,923));
	}
	e.Handled=true;
	}

	/// <summary>
	/// Same rule as CanExecuteEditSearch: any selected row enables the command.
	/// </summary>
	private void CanExecuteRemoveSearch(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
	
	if(RoversDataGrid!=null && RoversDataGrid.SelectedItems.Count>=1){
	e.CanExecute=true;
	}else{
	e.CanExecute=false;
	}
	e.Handled=true;
	}

	private void OpenFifthSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	foreach(TelraRix.RoverData data in RoversDataGrid.SelectedItems){
	AppActions.OpenLinkInBrowser(TelraRix.TrackerData.DecryptString4(481311775)+NullableBoolToIntConverter.ReplaceSafely(data.Search,TelraRix.TrackerData.DecodeString6(2142990026),TelraRix.TrackerData.DecodeString(1703544126),true,772,832));
	}
	e.Handled=true;
	}

	private void CanExecuteStartSearch(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
	
	if(RoversDataGrid!=null && RoversDataGrid.SelectedItems.Count>=1){
	e.CanExecute=true;
	}else{
	e.CanExecute=false;
	}
	e.Handled=true;
	}

	private void OpenSixthSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	foreach(TelraRix.RoverData data in RoversDataGrid.SelectedItems){
	AppActions.OpenLinkInBrowser(TelraRix.TrackerData.DecodeString5(30271599)+NullableBoolToIntConverter.ReplaceSafely(data.Search,TelraRix.TrackerData.DecodeString3(361327589),TelraRix.TrackerData.DecryptString3(1354512675),true,710,642));
	}
	e.Handled=true;
	}

	private void CanExecuteStopSearch(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
	
	if(RoversDataGrid!=null && RoversDataGrid.SelectedItems.Count>=1){
	e.CanExecute=true;
	}else{
	e.CanExecute=false;
	}
	e.Handled=true;
	}

	private void OpenSeventhSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	foreach(TelraRix.RoverData data in RoversDataGrid.SelectedItems){
	AppActions.OpenLinkInBrowser(TelraRix.TrackerData.DecodeString4(1906302042)+NullableBoolToIntConverter.ReplaceSafely(data.Search,TelraRix.TrackerData.DecryptString(747579782),TelraRix.TrackerData.DecryptString4(481311776),true,199,131));
	}
	e.Handled=true;
	}

	private void CanExecuteDeleteSearch(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
	
	// Disabled when only one search is listed, so the last remaining search cannot be deleted.
	// This also means DeleteSelectedSearch never sees a selected item that is both the last entry
	// and index 0.
	if(SearchComboBox==null || SearchComboBox.SelectedItem==null || SearchComboBox.Items.Count==1){
	e.CanExecute=false;
	}else{
	e.CanExecute=true;
	}
	e.Handled=true;
	}

	private void DeleteSelectedSearch(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	// Holding either Shift key skips the confirmation dialog.
	bool shiftPressed=false;
	if(System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift)){
	shiftPressed=true;
	}
	else if(System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift)){
	shiftPressed=true;
	}

	// The selected search's SimpleSearch replaces this default only when confirmation is on, since
	// the name is only shown in that dialog.
	string searchName=TelraRix.TrackerData.DecodeString2(306486722);

	if(TelraRix.Properties.Settings.Default.ConfirmOnDeleteRoverSearch){
	searchName=(SearchComboBox.SelectedItem as TelraRix.RoverSearch).SimpleSearch;
	}

	bool confirmed=true;
	if(TelraRix.Properties.Settings.Default.ConfirmOnDeleteRoverSearch){
	if(shiftPressed==false){
	// Any result other than Yes cancels the delete.
	if(MessageWindow.ShowDialog(this,TelraRix.TrackerData.DecodeString3(361327210)+searchName,TelraRix.TrackerData.DecodeString4(1906302041),System.Windows.MessageBoxImage.Question,System.Windows.MessageBoxButton.YesNo,System.Windows.MessageBoxResult.Yes,null,null,null,false)!=TelraRix.MessageResult.Yes){
	confirmed=false;
	}}}

	if(confirmed){
	// The delete is logged before removal, while SelectedItem still refers to the search being
	// deleted.
	AppActions.LogSearchEvent(SearchComboBox.SelectedItem as TelraRix.RoverSearch,TelraRix.LogTypes.delete,null);
	// Deleting the last entry moves the selection back one. With three searches and index 2
	// selected, item 2 is removed and index 1 is selected.
	if(SearchComboBox.SelectedIndex==SearchComboBox.Items.Count-1){

	if(SearchComboBox.SelectedIndex>0){

	int index=SearchComboBox.SelectedIndex;
	(RoversDataGrid.SelectedItem as TelraRix.RoverData).RoverSearches.Remove(SearchComboBox.SelectedItem as TelraRix.RoverSearch);
	SearchComboBox.SelectedIndex=index-1;
	}}else{

	// Otherwise the same index is reselected, and it now holds the next search. Deleting index 1
	// of three selects the former index 2. The index is captured before the removal.
	int index=SearchComboBox.SelectedIndex;

	(RoversDataGrid.SelectedItem as TelraRix.RoverData).RoverSearches.Remove(SearchComboBox.SelectedItem as TelraRix.RoverSearch);

	SearchComboBox.SelectedIndex=index;
	}

	// Either save setting triggers a background save of the rovers.
	if(TelraRix.Properties.Settings.Default.SaveOnSearch){
	SaveRoversInBackground();}
	else if(TelraRix.Properties.Settings.Default.SaveOnTorrent){
	SaveRoversInBackground();}
	}

	// The null check lets this method run without routed event args.
	if(e!=null){
	e.Handled=true;
	}
	}

	private void CanExecuteSelectedSearch(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
	
	if(SearchComboBox!=null && SearchComboBox.SelectedItem!=null){
	e.CanExecute=true;
	}else{
	e.CanExecute=false;
	}
	e.Handled=true;
	}

	private void RerunSelectedSearchExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	AppActions.UpdateSearchRun(SearchComboBox.SelectedItem as TelraRix.RoverSearch,true);
	e.Handled=true;
	}

	private void CanExecuteNextPage(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){

	if(SearchComboBox==null || SearchComboBox.SelectedItem==null){
	e.CanExecute=false;
	}
	else{
	TelraRix.RoverSearch search=SearchComboBox.SelectedItem as TelraRix.RoverSearch;

	// Enabled while pages remain: page 2 of 3 enables the command, and page 3 of 3 disables it.
	if(search.currentPage<search.totalPages){
	e.CanExecute=true;
	}
	else{
	e.CanExecute=false;
	}
	}
	e.Handled=true;
	}

	private void GetMoreResultsExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e){

	AppActions.FetchTorrentData(SearchComboBox.SelectedItem as TelraRix.RoverSearch);
	e.Handled=true;
	}

	private void CanAddPreviousSeason(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){

	// Starts enabled, and each failed check below turns it off. Rover rows whose HowOften is the
	// enum default are excluded.
	e.CanExecute=true;
	
	if(SearchComboBox==null){
	e.CanExecute=false;
	}
	else if(SearchComboBox.SelectedItem==null){
	e.CanExecute=false;
	}
	else if(RoversDataGrid==null || RoversDataGrid.SelectedItem==null || (RoversDataGrid.SelectedItem as TelraRix.RoverData).HowOften==default(TelraRix.HowOftens)){
	// The weekly check below reads HowOften from the search's Parent, not from the selected grid
	// row.
	e.CanExecute=false;
	}
	else if((SearchComboBox.SelectedItem as TelraRix.RoverSearch).Parent.HowOften==TelraRix.HowOftens.Weekly){

	// For weekly watchers, a search of season 1 or lower is locked, so no season below 1 is
	// added, as AddSearchExecuted adds none from a later search of season 1.
	if((SearchComboBox.SelectedItem as TelraRix.RoverSearch).Season<=1){
	e.CanExecute=false;
	}}
	// For rovers that are not weekly, the command stays enabled whatever the season; only weekly
	// ones are limited by the season check.
	e.Handled=true;
	}
	#endregion
	}
}
