// Stand-in for the Unity engine: its host side, which is no Unity API. It does what the engine and the
// editor do around the scripts: resets the scene, steps frames, sets input, keeps prefabs out of the
// scene, starts host mode and marks the local player. The tests and the example are its only callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

namespace EngineHost
{
    public static class Host
    {
        // exceptions that scripts threw during messages, which the engine logs and goes on past
        public static List<Exception> Errors { get { return Engine.errors; } }

        // an empty scene at time 0, no input, no host mode, no connection
        public static void Reset()
        {
            Engine.Clear(true);
            Engine.objects.Clear();
            Engine.pendingDestroy.Clear();
            Engine.errors.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Array.Clear(Input.mouse);
            Input.axes.Clear();
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
            Cursor.lockState = CursorLockMode.None;
            EventSystem.pointerOverUI = false;
            NetworkServer.active = false;
            Network.connections = new NetworkPlayer[0];
        }

        // A prefab asset: no messages, not found in the scene; Instantiate's clones join the scene.
        // Give it its children and components after this call.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        public static void StartHost() { NetworkServer.active = true; }

        public static void SetLocalPlayer(GameObject player)
        {
            NetworkIdentity id = player.GetComponent<NetworkIdentity>() ?? player.AddComponent<NetworkIdentity>();
            id.isLocalPlayer = true;
            NetworkServer.Spawn(player);
        }

        public static void Seed(int seed) { UnityEngine.Random.generator = new System.Random(seed); }

        public static void Key(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key))
                Input.down.Add(key);
            if (!held && Input.held.Remove(key))
                Input.up.Add(key);
        }

        public static void Mouse(int button, bool held) { Input.mouse[button] = held; }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void MousePosition(Vector3 position) { Input.mousePosition = position; }
        public static void PointerOverUI(bool over) { EventSystem.pointerOverUI = over; }
        public static void Connect(string ipAddress, int port)
        {
            var list = new List<NetworkPlayer>(Network.connections) { new NetworkPlayer { ipAddress = ipAddress, port = port } };
            Network.connections = list.ToArray();
        }

        // One frame: Start once before a behaviour's first Update, FixedUpdate and the physics step
        // (rigidbodies move, then the physics callback sends trigger messages), Update, due
        // InvokeRepeating calls, due Destroys. Inactive objects and disabled behaviours get no messages.
        public static void Step(float deltaTime = 0.02f, Action physics = null)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Engine.Call(b, "Start");
                }
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour b in live)
                    if (Runs(b))
                        Engine.Call(b, "FixedUpdate");
                foreach (GameObject g in Engine.Live())
                    if (g.GetComponent<Rigidbody>() is Rigidbody body)
                        g.transform.position += body.velocity * Time.deltaTime;
            }
            if (physics != null)
                physics();
            foreach (MonoBehaviour b in live)
                if (Runs(b) && b.started)
                    Engine.Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
                for (int i = 0; i < b.invokes.Count && !b.destroyed; i++)
                    while (b.invokes[i].next <= Time.time)
                    {
                        var (method, next, rate) = b.invokes[i];
                        b.invokes[i] = (method, rate > 0f ? next + rate : float.PositiveInfinity, rate);
                        Engine.Call(b, method);
                    }
            foreach (var (target, time) in Engine.pendingDestroy.ToArray())
                if (time <= Time.time)
                {
                    Engine.pendingDestroy.Remove((target, time));
                    Engine.DestroyNow(target);
                }
            Input.down.Clear();
            Input.up.Clear();
        }

        // frames of the given length through a span of game time
        public static void Run(float seconds, float deltaTime = 0.02f, Action physics = null)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
                Step(deltaTime, physics);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.isActiveAndEnabled; }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in Engine.Live())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b && b.enabled)
                        list.Add(b);
            return list;
        }
    }
}
