/*
 * Passes calls from Unity C# to an Android Java plugin singleton through JNI and brings the
 * results back. Each method loads the plugin class by its fully qualified name and gets its
 * instance from the static getInstance. It then makes one call and disposes both Java handles when
 * the using blocks end. Getters and setters return the Java result directly. UpdateBadgeValue and
 * SignRequest are asynchronous: they register C# handlers with the shared JalsatoReceiver and pass
 * the receiver's name and a callback id, so the Java side can deliver the result later.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Jalsato
{
    public class Platform
    {
        public static void Initialize ()
        {
            Debug.Log ("Platform#Initialize");

            // The no-argument overload calls the Java initialize with no parameters, so the plugin
            // sets itself up without values from C#.
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    instance.Call ("initialize");
                }
            }
        }

        public static void Initialize (string appId, string encryptedKey, string encryptedSecret, Hashtable options)
        {
            Debug.Log ("Platform#Initialize");

            // The value is fixed at true, so this overload always sends true as the last argument
            // of the Java initialize call.
            bool overrideSensitiveInformation = true;

            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    // The options Hashtable is sent as a JSON string because the Java initialize
                    // takes the options as a single string argument.
                    String jsonOptions = MiniJSON.JsonEncode (options);
                    instance.Call("initialize", appId, encryptedKey, encryptedSecret, jsonOptions, overrideSensitiveInformation);
                }
            }
        }

        public static User GetLocalUser()
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    // The Java side returns the local user as JSON, and User.Deserialize turns it
                    // into a C# object.
                    String userJson = instance.Call<String>("getLocalUser");
                    return User.Deserialize (userJson);
                }
            }
        }

        public static string GetSdkVersion()
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    return instance.Call<String>("getSdkVersion");
                }
            }
        }

        public static string GetSdkBuild()
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    return instance.Call<String>("getSdkBuild");
                }
            }
        }

        public static void UpdateBadgeValue(Action<int> onSuccess)
        {
            Debug.Log("Platform#UpdateBadgeValue");

            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    var receiver = JalsatoReceiver.Receiver;

                    // AddCallback stores the handler and returns the id that lets the receiver
                    // find it again. The success handler decodes the JSON reply and unboxes the
                    // result as an int before passing it to onSuccess. No failure handler and no
                    // third handler are registered.
                    var id = receiver.AddCallback(json => {
                        int num = (int)MiniJSON.JsonDecode(json);
                        onSuccess(num);
                    }, null, null);

                    // The receiver's object name and the callback id tell the Java side where to
                    // send the reply once the update finishes.
                    instance.Call("updateBadgeValue", receiver.name, id);
                }
            }
        }

        public static int GetBadgeValue()
        {
            Debug.Log("Platform#GetBadgeValue");

            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    // This is a synchronous read of the badge value through JNI, unlike
                    // UpdateBadgeValue, which gives its value back through the receiver.
                    return instance.Call<int>("getBadgeValue");
                }
            }
        }

        public static bool GetNotificationEnabled()
        {
            // This getter reads from the JalsatoPlatformSettingsPlugin class, while
            // SetNotificationEnabled writes through JalsatoPlatformPlugin.
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformSettingsPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    return instance.Call<bool>("getNotificationEnabled");
                }
            }
        }

        public static void SetNotificationEnabled(bool isEnabled)
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    instance.Call("setNotificationEnabled", isEnabled);
                }
            }
        }
            
        public static bool GetLocalNotificationEnabled()
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    return instance.Call<bool>("getLocalNotificationEnabled");
                }
            }
        }

        public static void SetLocalNotificationEnabled(bool isEnabled)
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    instance.Call("setLocalNotificationEnabled", isEnabled);
                }
            }
        }

        public static bool IsNotificationsAtScreenBottom()
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    return instance.Call<bool>("isNotificationsAtScreenBottom");
                }
            }
        }

        public static void SetNotificationsAtScreenBottom(bool isEnabled)
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = plugin.CallStatic<AndroidJavaObject>("getInstance")) {
                    instance.Call("setNotificationsAtScreenBottom", isEnabled);
                }
            }
        }
            
        /// <summary>
        /// On this platform the method only logs a warning. Its arguments are ignored, and neither
        /// callback is ever called.
        /// </summary>
        [Obsolete]
        public static void PostDeviceToken(byte[] postData, Action<string> onSuccess, Action<string> onFailure)
        {
            Debug.LogWarning("This API is implemented in iOS only.");
        }

        /// <summary>
        /// The method only logs a warning here, and the orientation value is ignored.
        /// </summary>
        [Obsolete]
        public static void SetInterfaceOrientation(int orientation) {
            Debug.LogWarning("This API is implemented in iOS only.");
        }

        public static void SignRequest (string action, string method, Hashtable param, Action<string> onSuccess, Action<string> onFailure)
        {
            Debug.Log ("Jalsato.Platform.SignRequest");

            using (AndroidJavaClass platform = new AndroidJavaClass("net.jalsato.asdk.unity.JalsatoPlatformPlugin")) {
                using (AndroidJavaObject instance = platform.CallStatic<AndroidJavaObject>("getInstance")) {

                    // The Hashtable is copied into a java.util.HashMap because the Java
                    // signRequest takes a Map. A null param gives an empty map. The foreach casts
                    // each key to string, so a key of any other type throws InvalidCastException.
                    AndroidJavaObject paramMap = new AndroidJavaObject("java.util.HashMap");
                    if (param != null) {
                        foreach (string key in param.Keys) {
                            paramMap.Call("put", key, param[key]);
                        }
                    }

                    JalsatoReceiver receiver = JalsatoReceiver.Receiver;
                    // Both handlers are stored under one id, and the third slot is null. The
                    // receiver later calls whichever handler matches the Java outcome.
                    string callbackID = receiver.AddCallback(onSuccess, onFailure, null);
                    instance.Call ("signRequest", receiver.name, callbackID, action, method, paramMap);
                    // paramMap is outside any using block, so its Java reference is released here,
                    // after signRequest has been called.
                    paramMap.Dispose();
                }
            }
        }
    }
}
