/*
 * Declares the handler signatures for change, empty-error, filter and load events, each taking a
 * sender and its own argument type.
 */
namespace SqlConverter.Events
{     	
	internal delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
	internal delegate void EmptyErrorEventHandler(object sender, EmptyErrorEventArgs e);
	
	internal delegate void FilterEventHandler(object sender, FilterEventArgs e);
	
	internal delegate void LoadEventHandler(object sender, LoadEventArgs e);
	
}
