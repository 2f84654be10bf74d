/*
 * An empty singleton with no members of its own.
 */
using UnityEngine;

public class SocialManager : Singleton<SocialManager> 
{
}
