// Stand-in for the EZ GUI plugin: called when a control's value changes or it is clicked.
public delegate void EZValueChangedDelegate(IUIObject obj);
