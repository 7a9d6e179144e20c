/*
 * Attachable component that defines empty Start and Update callbacks and keeps no data.
 */
using UnityEngine;

public class ChannelStats : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
