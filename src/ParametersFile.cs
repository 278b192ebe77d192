using UnityEngine;
/// <summary>
/// STRUCT WHICH CONTAIN THE INFO OF THE FILE TO USE THE PROPER PARAMETERS
/// </summary>
public struct ParametersFile{
	
	public TypeArchive type_File;
	public int first_Degree;
	public int second_Degree;
	public string name_File;
	public bool is_Active;
	
	/// <summary>
	/// The name is the second argument but the fourth field, so callers must pass it right after
	/// the type.
	/// </summary>
	public ParametersFile(TypeArchive t_file,string name,int first_Degree,int second_Degree,bool active){
		this.type_File = t_file;
		this.first_Degree = first_Degree;
		this.second_Degree = second_Degree;
		this.name_File = name;
		this.is_Active = active;
	}
}
