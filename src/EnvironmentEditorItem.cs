/*
 * Empty MonoBehaviour, so attaching it to a GameObject adds no behaviour.
 */
using UnityEngine;

public class EnvironmentEditorItem : MonoBehaviour 
{
}
