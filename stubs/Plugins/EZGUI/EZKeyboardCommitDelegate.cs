// Stand-in for the EZ GUI plugin: called when a text field's input is committed.
public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);
