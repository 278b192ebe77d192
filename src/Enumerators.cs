/*
 * Declares the fixed option sets the program chooses among: media and file kinds, connection type,
 * the active screen, kinds of saved data, dialog kinds, button states and submaster behaviour.
 */
using UnityEngine;

public enum TypeArchive{
	audio, 
	image, 
	video, 
	file,
	folder
};

public enum Type_Communication{
	bluetooth,
	wifi,
};

public enum FileBrowserType{
	File,
	Directory
};

public enum Type_CurrentScreen{
	directChannelManipulation,
	crossfade,
	submaster
};

public enum Type_Data{
	group, 
	cue, 
	crossfade
};

	
public enum Type_Modal{
	modalOk, 
	modalOkCancel
};
	
public enum Type_SingleButtonStatus{
	down, 
	up
};
	
public enum Type_SubmasterButtonActionMode{
	keepOn, 
	singleHit, 
	multiHit
};

public enum Type_SubmasterMixMode{
	max, 
	add, 
	minus
};
