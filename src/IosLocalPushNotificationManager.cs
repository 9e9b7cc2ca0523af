/*
 * Declares two public classes that have no members and no behavior.
 */
using UnityEngine;

public class IosLocalPushDataManager
{
    
}

public class IosLocalPushNotificationManager
{

}
