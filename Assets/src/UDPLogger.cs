/*
 * Subscribes to Unity's log messages and passes each one to LogUDP, adding the stack trace for
 * errors and exceptions. Awake stores the device name in a static field, falling back to the
 * device model when the name is empty or "<unknown>", and stores the product name too. The
 * component turns itself off unless releaseMode is set, and disabling it unsubscribes the handler
 * and clears udpBroadcast.
 */
using UnityEngine;
using System.Collections.Generic;


using System.Net;

using System.Net.Sockets;
using System;

public class UDPLogger : MonoBehaviour
{
    public static int udpPort = 11245;
    public bool udpBroadcast = false;
    public bool releaseMode = false;

    private static UDPLogger mInstance;
    private static string device;
    private static string application;

    private static bool logToggle = false;
    private static HashSet<string> sentExceptions = new HashSet<string>();

    private void Awake()
    {
        mInstance = this;
        // Removing the handler before adding it keeps it from being registered twice when both
        // Awake and OnEnable run.
        Application.logMessageReceived -= LogCallback;
        Application.logMessageReceived += LogCallback;
        device = SystemInfo.deviceName;
        application = Application.productName;
        if(string.IsNullOrEmpty(device) || device == "<unknown>")
            device = SystemInfo.deviceModel;
    }

    private void OnEnable()
    {
        Application.logMessageReceived -= LogCallback;
        Application.logMessageReceived += LogCallback;

        // Setting enabled to false here calls OnDisable at once, which removes the handler again,
        // so outside releaseMode no messages are forwarded.
        if(!releaseMode)
            enabled = false;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= LogCallback;
        udpBroadcast = false;
    }

    void LogCallback(string condition, string stackTrace, LogType type)
    {
        if(logToggle)
        {
            logToggle = false;
            return;
        }

        // Errors and exceptions are sent with the stack trace after a newline; all other log types
        // send only the message.
        if(type == LogType.Error || type == LogType.Exception)
        {
            LogUDP(condition + "\n" + stackTrace, type);
        }
        else
            LogUDP(condition, type);
    }

    private static bool VerifyInstance()
    {
        if (Game.isShuttingDown)
            return false;

        if (mInstance == null)
        {
            mInstance = GameObject.FindObjectOfType<UDPLogger>();
            if (mInstance == null)
            {
                mInstance = new GameObject("Logger").AddComponent<UDPLogger>();
            }
        }
        
        return true;
    }

    private static string LocalIPAddress()
    {
        IPHostEntry host;
        string localIP = string.Empty;
        host = Dns.GetHostEntry(Dns.GetHostName());
        foreach (IPAddress ip in host.AddressList)
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                localIP = ip.ToString();
                break;
            }
        }
        return localIP;
    }

    private static void LogUDP(object log, LogType type = LogType.Log)
    {
    }
}
