using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using System.Linq;
using System.Collections.Generic;


/// <summary>
///  CLASS WHICH WILL LOAD THE FILEBROWSER AND DECIDE THE ACTIONS WHEN SELECT A FILE
/// </summary>
public class FileBrowserMELROVO : MonoBehaviour {

    /// <summary>
    /// PREFAB OF THE BUTTON WHICH WILL CONTAIN THE FILES
    /// </summary>
    public Button bt_file_pf;

    //ICON TO BE USED FOR DIRECTORIES
    public Sprite m_directoryImage;

    //ICON TO BE USED FOR FILES
    public Sprite m_fileImage;

    //PANEL CONTAINER
    public RectTransform rect_Transform_go;

    //INDICATE THE DIRECTORY WHICH HAS MOVE TO
    public Text directory;


    /// <summary>
    /// CURRENT DIRECTORY MUST BE THE ASSETS DIRECTORY
    /// </summary>
    string m_currentDirectory;
    
    /// <summary>
    /// THE ARRAY WHICH HAS THE EXTENSIONS TO SEARCH FROM THE ASSETS FOLDER
    /// </summary>
    string[] m_Extensions;
    
    /// <summary>
    /// TYPE OF FILE WHICH THE BROWSER WILL LOOK FOR
    /// </summary>
    FileBrowserType m_browserType;
    
    //NAME OF THE FILES ON THE DIRECTORY
    string[] m_files;
    
    //NAME OF THE FILE WHICH DOEN'T HAVE THE EXTENSION REQUIRED
    string[] m_nonMatchingFiles;
    
    /// <summary>
    /// BUTTONS CONTAINING THE FILES WHICH CAN BE SELECTED
    /// </summary>
    Button[] m_filesWithImages;
    
    /// <summary>
    /// BUTTONS CONTAINING THE FILES WHICH CANNOT BE SELECTED DUE TO THE FILE TYPE BEING USED
    /// </summary>
    Button[] m_nonMatchingFilesWithImages;

    //NUMBER OF FILES WHICH CAN FIT PER ROW IN THE PANEL
    int max_Files_Per_Row;
    
    /// <summary>
    /// HELP VARIABLE TO KNOW HOW MANY FILES HAVE BEEN PLACED
    /// </summary>
    int count;
    
    /// <summary>
    /// THE ROW WHERE THE FILES START TO BE PLACED
    /// </summary>
    float init_Row;
    
    /// <summary>
    ///  POSITION VARIABLE TO PLACE THE POSITION WICH SHOULD BE INSTANTIATED
    /// </summary>
    Vector2 position;
    
    //IS THE SIZE THAT THE PANEL SHOULD INCREMENT IF IT HAS A NEW FILE 
    Vector2 increment;


    //WHICH DIRECTORY IS SELECTED
    int m_selectedDirectory;

    //WHICH FILE FROM NON MATCHING DIRECTORIES IS SELECTED
    int m_selectedNonMatchingDirectory;

    //WHICH FILE IS SELECTED
    int m_selectedFile;
    
    //JUST A HELP VARIABLE TO KNOW WHICH FILE IS SELECTED SO WE CAN CHANGE THE COLOR
    ColorBlock default_Colors;
    
    /// <summary>
    /// WHICH GAMEOBJECT HAS LAUNCCH THE FUNCTION
    /// </summary>
    int index;
    
    /// <summary>
    /// THE NAME OF THE FILE SELECTED TO BE USED IN OTHER CLASS
    /// </summary>
    string name_File;

    //ALPHA USED FOR THE FILES WHICH CANNOT BE SELECTED
    public float alpha = 0.2f;

    /// <summary>
    /// RECEIVES THE FULL PATH OF THE FILE ACCEPTED, OR AN EMPTY STRING ON EXIT
    /// </summary>
    System.Action<string> onDone;

    /// <summary>
    /// SHOWS THE BROWSER ON A FOLDER TO PICK A FILE TO OPEN
    /// </summary>
    public void OpenFile(string title, string folder, string[] extensions, System.Action<string> onDone)
    {
        SaveFile(title, folder, null, extensions, onDone);
    }

    /// <summary>
    /// SHOWS THE BROWSER ON A FOLDER WITH A FILE NAME ALREADY CHOSEN
    /// </summary>
    public void SaveFile(string title, string folder, string defaultName, string[] extensions, System.Action<string> onDone)
    {
        this.onDone = onDone;
        m_currentDirectory = folder;
        directory.text = folder;
        name_File = defaultName;
        transform.parent.parent.gameObject.SetActive(true);
        Init(0);
    }
    
    /// <summary>
    /// INIT FUNCTION WHICH WILL DEPEND ON WHICH BROWSER IS ACTIVATED
    /// </summary>
    /// <param name="index_of_object"></param>
    public void Init(int index_of_object)
    {
        // With m_Extensions left null here, ReadDirectoryContents always takes its first branch,
        // so every file is listed as selectable and none is dimmed.
        m_Extensions = null;
        index = index_of_object;
        default_Colors = bt_file_pf.colors;
        
        //INITIALIZE VARIABLES
        count = 0;
        // Whole buttons that fit across the panel, truncated: a 500 wide panel with 120 wide
        // buttons gives 4. The panel must be at least one button wide, or the row count division
        // in ReadDirectoryContents throws.
        max_Files_Per_Row = (int)(rect_Transform_go.rect.width/bt_file_pf.GetComponent<RectTransform>().rect.width);
        // Grid step is one button width across, and button height plus a 10 unit gap down. A 100
        // by 40 button steps by 100 and 50.
        increment = new Vector2(bt_file_pf.GetComponent<RectTransform>().rect.width,bt_file_pf.GetComponent<RectTransform>().rect.height + 10);
        // X centre of the first column, measured from the panel centre: a 500 wide panel with 100
        // wide buttons gives -200.
        init_Row = (-rect_Transform_go.rect.width/2f) + (bt_file_pf.GetComponent<RectTransform>().rect.width/2f) ;
        
        ReadDirectoryContents();
    }

    /// <summary>
    /// FUNCTION WHICH LOOK FOR FILES JUST FOR THE EXTENSION REQUIRED
    /// </summary>
    void ReadDirectoryContents()
    {
        if(m_browserType == FileBrowserType.Directory || m_Extensions == null)
        {
            // Only the top level of the folder is listed; subfolders are neither shown nor
            // searched.
            m_files = Directory.GetFiles(m_currentDirectory);
            m_nonMatchingFiles = new string[] { };
        }
        else
        {
            // The extension is the text after the last dot, lowercased, so m_Extensions entries
            // must be lowercase and without the dot.
            m_files = Directory.GetFiles(m_currentDirectory, "*.*", SearchOption.TopDirectoryOnly)
                .Where(f => m_Extensions.Contains(f.Split('.').Last().ToLower()))
                .ToArray();

            List<string> unmatchingFiles = new List<string>();
            string[] all_files = Directory.GetFiles(m_currentDirectory);
            foreach(string file in all_files)
            {
                // m_files still holds full paths here, as all_files does. The name stripping below
                // must stay after this loop, or every file would count as non-matching.
                if(Array.IndexOf(m_files, file) < 0)
                {
                    unmatchingFiles.Add(file);
                }
            }
            m_nonMatchingFiles = unmatchingFiles.ToArray();
            for(int i = 0; i < m_nonMatchingFiles.Length; ++i)
            {
                m_nonMatchingFiles[i] = Path.GetFileName(m_nonMatchingFiles[i]);
            }

            Array.Sort(m_nonMatchingFiles);
        }
        for(int i = 0; i < m_files.Length; ++i)
        {
            //REMOVE PATH FROM THE STRING TO ONLY GET THE NAME OF THE FILE
            m_files[i] = Path.GetFileName(m_files[i]);
        }
        
        Array.Sort(m_files);

        //CHANGE THE SIZE OF THE PANEL
        rect_Transform_go.sizeDelta = new Vector2(rect_Transform_go.sizeDelta.x,Mathf.CeilToInt((float)(m_files.Length + m_nonMatchingFiles.Length)/max_Files_Per_Row) * increment.y);
        // The height above counts a partial last row as a whole one: 9 files at 4 per row give 3
        // rows, or 150 units at a 50 step. ChangeAnchored is invoked by name, so renaming it
        // breaks this without a compile error.
        Invoke("ChangeAnchored",0.1f);
        
        //INITIALIZE VECTOR TO THE PROPER POSITION TO START TO BUILD THE BUTTONS
        position = new Vector2(init_Row - increment.x,(rect_Transform_go.rect.height/2f) - (bt_file_pf.GetComponent<RectTransform>().rect.height/2f));
        // position starts one step left of init_Row, so the first PositionFile lands on the first
        // column. count must be 0 here, and only Init sets it.
        BuildContent();
    }

    /// <summary>
    /// FUNCTION TO BUILD THE BUTTONS
    /// </summary>
    void BuildContent()
    {
        m_filesWithImages = new Button[m_files.Length];
        for(int i = 0; i < m_filesWithImages.Length; i++)
        {
            //INSTANTIATE EACH BUTTON
            m_filesWithImages[i] = Instantiate<Button>(bt_file_pf);
            //SET THE PARENT AS THE PANEL
            m_filesWithImages[i].transform.parent = transform;
            //SET THE SCALE
            m_filesWithImages[i].transform.localScale = Vector3.one;
            //INIT FILE
            m_filesWithImages[i].GetComponent<FileObject>().SetIcon(m_fileImage);
            m_filesWithImages[i].GetComponent<FileObject>().SetName(m_files[i]);
            // PositionFile advances shared grid state, so each call places the next cell in
            // creation order.
            m_filesWithImages[i].GetComponent<FileObject>().SetPosition(PositionFile());
        }

        // count and position carry over from the loop above, so dimmed files continue the same
        // grid after the selectable ones.
        m_nonMatchingFilesWithImages = new Button[m_nonMatchingFiles.Length];
        for(int i = 0; i < m_nonMatchingFilesWithImages.Length; ++i)
        {
            //INSTANTIATE EACH BUTTON
            m_nonMatchingFilesWithImages[i] = Instantiate(bt_file_pf);
            //SET THE PARENT AS THE PANEL
            m_nonMatchingFilesWithImages[i].transform.parent = this.transform;
            //SET THE SCALE
            m_nonMatchingFilesWithImages[i].transform.localScale = Vector3.one;
            //IS NOT INTERACTABLE
            m_nonMatchingFilesWithImages[i].interactable = false;
            //INITIALIZE FILE
            m_nonMatchingFilesWithImages[i].GetComponent<FileObject>().SetIcon(m_fileImage);
            m_nonMatchingFilesWithImages[i].GetComponent<FileObject>().SetName(m_nonMatchingFiles[i]);
            m_nonMatchingFilesWithImages[i].GetComponent<FileObject>().SetPosition(PositionFile());
            m_nonMatchingFilesWithImages[i].GetComponent<FileObject>().SetAlpha(alpha);

        }
    }
    
    /// <summary>
    /// FUNCTION WHICH CALCULATE THE POSITION WHERE THE FILE SHOUL BE PLACED
    /// </summary>
    /// <returns></returns>
    Vector2 PositionFile()
    {
        
        // count is the number of cells used in the current row. With 4 per row, calls 1 to 4 step
        // right from init_Row. Call 5 returns to init_Row one row lower and restarts count at 1.
        if(count < max_Files_Per_Row)
        {
            count++;
            position += Vector2.right * increment.x;
        }
        else
        {
            count = 1;
            position = new Vector2(init_Row,position.y - increment.y);
        }

        return position;
        
    }
    
    /// <summary>
    /// CHANGE THE ANCHORED POSITION 
    /// </summary>
    void ChangeAnchored()
    {
        rect_Transform_go.anchoredPosition = new Vector2(0,0);
    }
    
    /// <summary>
    /// CHANGE THE COLOR OF THE FILE SELECTED TO BE USED
    /// </summary>
    public void ChangeColor()
    {
        // Only selectable buttons are reset to the prefab colours captured in Init.
        // FileObject.Select calls this before turning its own button green, so one highlight
        // remains.
        foreach(Button bt in m_filesWithImages)
        {
            bt.colors = default_Colors;
        }
    }

    //EXIT THE ASSETS BROWSER
    public void Exit()
    {
        // Init must have run first, since the button arrays are built there. The object hidden is
        // two levels above this one.
        DestroyButtons();
        transform.parent.parent.gameObject.SetActive(false);
        onDone(string.Empty);
    }
    
    /// <summary>
    /// SAVE TO A VARIABLE THE NAME OF THE FILE TO BE USED
    /// </summary>
    public void AcceptFileSelection()
    {
        // name_File must have been set through SetNamefile first. With no file picked it is null
        // and this line throws.
        Debug.LogError(name_File.Substring(name_File.LastIndexOf(".") + 1));
        // Without a dot, the whole name is taken as the extension.
        switch(name_File.Substring(name_File.LastIndexOf(".") + 1))
        {
            case "jpg":
            case "png":
            case "jpeg":
            break;

            case "mp4":
            case "m4v":
            break;
        }
        DestroyButtons();
        transform.parent.parent.gameObject.SetActive(false);
        onDone(Path.Combine(m_currentDirectory, name_File));
    }
    
    /// <summary>
    /// SET THE NAME OF THE FILE
    /// </summary>
    /// <param name="name"></param>
    public void SetNamefile(string name)
    {
        name_File = name;
    }
    
    /// <summary>
    /// DETROY THE BUTTONS
    /// </summary>
    void DestroyButtons()
    {
        // Unity destroys these at the end of the frame. The arrays keep the dead references until
        // the next Init rebuilds them.
        foreach(Button bt in m_filesWithImages)
        {
            Destroy(bt.gameObject);
        }
        foreach(Button bt in m_nonMatchingFilesWithImages)
        {
            Destroy(bt.gameObject);
        }
    }

 
}
