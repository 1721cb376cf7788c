/*
 * Keeps up to five "pistol" units alive by spawning one from Resources on each frame while the
 * count is below five, giving each a random ease path and a random patrol path. Start fills the
 * path arrays by finding named descendants and collecting the Line components beneath them. The
 * count per unit type lives in a dictionary that changes only through unit_spawn and unit_death.
 */
using UnityEngine;


public class MoveCamera : MonoBehaviour
{


   /// <summary>
   /// These arrays are overwritten in Start, and each is null when its named child doesn't exist.
   /// </summary>
   public Line[] left_down_ease_paths;
   public Line[] right_down_ease_paths;
    public Line[] up_ease_paths;
    public Line[] down_patrol_paths;
    public Line[] up_patrol_paths;
   

   
   
    const int MAX_COUNT = 10;


    System.Collections.Generic.Dictionary<string, int> units = new System.Collections.Generic.Dictionary<string, int>();

    

    /// <summary>
    /// Searches every descendant, inactive ones included. The loop doesn't stop at the first match,
    /// so the last object with the name wins. It returns all Line components at or under that
    /// object.
    /// </summary>
    Line [] FillPath(string name)
    {
        var children = GetComponentsInChildren<Transform>(true);
        GameObject obj = null;

        foreach (var child in children)
        {
            if (child.gameObject.name == name)
            {
                obj = child.gameObject;
            }
        }

        if (obj != null)
        {
            return obj.transform.GetComponentsInChildren<Line>(true);
        }

        return null;
    }

    Line GetRandomPath(Line [] paths)
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
        // An empty array returns null, but the array itself must not be null.
        int path = Random.Range(0, paths.Length);
        Debug.Log("path: " + path + " Length:" + paths.Length);
        if (paths.Length > 0)
        {
            return paths[path];
        }

        return null;
    }

    void units_increment(string unit_type){
		
        if(units.ContainsKey(unit_type)){
            units[unit_type]++;
        }
        else
        {
            units[unit_type] = 1;
        }
    }
    /// <summary>
    /// Throws for a type that was never incremented, and the count may go below zero.
    /// </summary>
    void units_decrement(string unit_type){
		
        
        units[unit_type]--;
        
    }
    /// <summary>
    /// Unknown types count as 0.
    /// </summary>
    int units_get(string unit_type){
		
        if(units.ContainsKey(unit_type)){
            return units[unit_type];
        }

        return 0;
    }

    
    public void unit_spawn(string unit_type){
        units_increment(unit_type);
    }
    public void unit_death(string unit_type){
        
        units_decrement(unit_type);
    }

    
	
    void Start()
    {

       
        
           
        left_down_ease_paths = FillPath("left_down_ease_paths");
        right_down_ease_paths = FillPath("right_down_ease_paths");
        up_ease_paths = FillPath("up_ease_paths");
        down_patrol_paths = FillPath("down_patrol_paths");
        up_patrol_paths = FillPath("up_patrol_paths");
        
   
  
        
        

    }
	 
    /// <summary>
    /// The class argument is not used. Resources.Load needs a prefab with this name.
    /// </summary>
    public GameObject CreateGameObject(string objectName,string enemie_class,Vector3 pos)
    {
        GameObject obj = Instantiate(Resources.Load(objectName), pos, Quaternion.identity) as GameObject;
        
        return obj;
    }
    public GameObject CreateGameObject(string objectName,string obj_class)
    {
        GameObject obj = Instantiate(Resources.Load(objectName)) as GameObject;
        return obj;
    }
    
    void Spawner()
    {
        
        // Nothing here increments the count, so spawning stops only after unit_spawn has been
        // called for "pistol" five times.
        if (units_get("pistol") < 5)
        {
            var unit  = CreateGameObject("pistol", "ground").GetComponent<UnitControl>();
            unit.init_path(GetRandomPath(left_down_ease_paths), GetRandomPath(down_patrol_paths));
        }
    
        
        

    }
    
	void Update()
	{
        Spawner();
	}
    public void reload(){
        Application.LoadLevel("big_bg");
    }
}
