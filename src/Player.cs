/*
 * The player animal, reachable as a scene singleton through Instance, which finds it lazily if
 * Awake has not run yet. It also keeps its item abilities in a list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : Animal
{
    private static Player instance;
    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }

    public List<ItemAbility> items;

    [SerializeField]
    private Vector2 joystick;

    private new void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.Log("There is more than one player in scene!");
        }
        else
        {
            instance = this;
        }
        // Must run before GetAbilities, because the ability list is built there.
        base.Awake();

        items = GetAbilities<ItemAbility>();
    }

    private void Start()
    {
    }

    protected override void Update()
    {
        base.Update();
    }
}
