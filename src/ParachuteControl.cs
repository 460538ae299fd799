/*
 * State machine for a falling parachute that carries either a health bag or an item bag. Setup
 * registers the fall and idle states with this object as their parent and shows only the chosen
 * bag. It then places the parachute at a random x from -2 to 5 at y 6, tilted -5 degrees. Finally
 * it enters the fall state and tells the mission manager to wait.
 */
using UnityEngine;

public class ParachuteControl: FSMSystem
{
    public GameObject healthBagGO;
    public GameObject itemBagGO;
    public HealthBagControl healthBag;
    public ItemBagControl itemBag;

    public GameObject itemBagBody;
    public GameObject healthBagBody; 
    public FSM_ParachuteFallState fallState;
    public FSM_ParachuteIdleState idleState;
    public Transform parachuteTrans;
    public Renderer parachuteRender;

    public bool isHealthBag;

    public void Setup(bool _isHealthBag)
    {
        parachuteTrans = transform;
        AddState(fallState);
        // Parent must be set before GoToState below, since the fall state's OnEnter reads it.
        fallState.parent = this;
        AddState(idleState);
        idleState.parent = this;

        healthBagBody.SetActive(false);
        itemBagBody.SetActive(false);
        healthBagGO.SetActive(false); 
        itemBagGO.SetActive(false); 

        isHealthBag = _isHealthBag;
        if(_isHealthBag == true)
        {
            healthBagGO.SetActive(true);
            healthBagBody.SetActive(true);
        }
        else
        {
            itemBagGO.SetActive(true);
            itemBagBody.SetActive(true);
        }
        parachuteTrans.rotation = Quaternion.Euler(0, 0, -5);
        parachuteTrans.position = new Vector3(Random.Range(-2f, 5f), 6, 0);
        GoToState(fallState);
        SingletonMono<ControlMissionManager>.instance.waitParachute = true;
    }
}
