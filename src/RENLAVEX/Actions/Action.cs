using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Renlavex.Api;
using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// Something that the world does when the experience manager asks for it: Ready, then Running once started,
    /// then Succeeded or Failed.
    /// </summary>
    public abstract class Action {

        /// <summary>
        /// The name of the action, as commands call it.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// The least amount of arguments, for an action whose constructor does not declare its arguments' types.
        /// </summary>
        public abstract int ArgumentCount { get; }

        /// <summary>
        /// The arguments that the action was given.
        /// </summary>
        public string[] Arguments { get; private set; }

        /// <summary>
        /// Where the action is in its run.
        /// </summary>
        public Status Status { get; private set; }

        /// <summary>
        /// Why the action failed; null when it gave no reason.
        /// </summary>
        public string StatusMessage { get; private set; }

        /// <summary>
        /// The action that this one is a step of, at the top; the action itself when it is no step.
        /// </summary>
        internal Action root;

        /// <summary>
        /// The command text that the action was parsed from; null for an action built in code.
        /// </summary>
        internal string command;

        /// <summary>
        /// An action without arguments.
        /// </summary>
        protected Action() {
            Arguments = new string[0];
            root = this;
        }

        /// <summary>
        /// An action with arguments, which are checked against the types that the constructor declares
        /// with <see cref="ArgumentsAttribute"/> (else against <see cref="ArgumentCount"/>).
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        protected Action(params string[] arguments) {
            Arguments = arguments;
            root = this;
            CheckArguments();
        }

        /// <summary>
        /// The types of the arguments, as the constructor declares them with <see cref="ArgumentsAttribute"/>;
        /// null when it does not.
        /// </summary>
        protected virtual List<Type> ArgumentTypes {
            get {
                ConstructorInfo constructor = GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string[]) }, null);
                return constructor?.GetCustomAttribute<ArgumentsAttribute>()?.Types.ToList();
            }
        }

        /// <summary>
        /// Throws <see cref="NotEnoughArgumentException"/> when arguments are missing, and
        /// <see cref="ActionArgumentException"/> when an argument of an entity type names nothing of that type.
        /// </summary>
        private void CheckArguments() {
            List<Type> types = ArgumentTypes;
            if (types == null) {
                if (Arguments.Length < ArgumentCount) {
                    throw new NotEnoughArgumentException(Name);
                }
                return;
            }

            if (Arguments.Length < types.Count(z => !typeof(IOptional).IsAssignableFrom(z))) {
                throw new NotEnoughArgumentException(Name);
            }

            for (int i = 0; i < types.Count && i < Arguments.Length; i++) {
                Type type = types[i];
                if (typeof(IOptional).IsAssignableFrom(type)) {
                    type = ((IOptional)Activator.CreateInstance(type)).Get();
                }

                if (type.IsInterface || typeof(Component).IsAssignableFrom(type)) {
                    GameObject found = Place.Find(Arguments[i]);
                    if (!found || !found.GetComponents<Component>().Any(type.IsInstanceOfType)) {
                        string kind = (type.IsInterface ? type.Name.Substring(1) : type.Name).ToLower();
                        throw new ActionArgumentException(this, string.Format("The specified {0} '{1}' does not exist", kind, Arguments[i]), Arguments[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the action: it is Running from now on.
        /// </summary>
        public void Start() {
            if (Status == Status.Ready) {
                Status = Status.Running;
                OnStart();
            }
        }

        /// <summary>
        /// Goes on with the running action, once a frame.
        /// </summary>
        public void Update() {
            if (Status == Status.Running) {
                OnUpdate();
            }
        }

        /// <summary>
        /// Stops the running action, which fails.
        /// </summary>
        public void Stop() {
            if (Status == Status.Running) {
                OnStop();
                Fail("Action was stopped");
            }
        }

        /// <summary>
        /// Ends the action as succeeded.
        /// </summary>
        protected void Succeed() {
            if (Status == Status.Running) {
                Status = Status.Succeeded;
                Messenger.Unlisten(this);
                OnSucceed();
            }
        }

        /// <summary>
        /// Ends the action as failed, without a reason.
        /// </summary>
        protected void Fail() {
            Fail(null);
        }

        /// <summary>
        /// Ends the action as failed.
        /// </summary>
        /// <param name="message">Why it failed.</param>
        protected void Fail(string message) {
            if (Status == Status.Running) {
                Status = Status.Failed;
                StatusMessage = message;
                Messenger.Unlisten(this);
                OnFail();
            }
        }

        /// <summary>
        /// Called when the action starts.
        /// </summary>
        protected virtual void OnStart() { }

        /// <summary>
        /// Called once a frame while the action runs.
        /// </summary>
        protected virtual void OnUpdate() { }

        /// <summary>
        /// Called when the running action is stopped, before it fails.
        /// </summary>
        protected virtual void OnStop() { }

        /// <summary>
        /// Called when the action succeeds.
        /// </summary>
        protected virtual void OnSucceed() { }

        /// <summary>
        /// Called when the action fails.
        /// </summary>
        protected virtual void OnFail() { }

        /// <summary>
        /// Starts the step when it is ready, or goes on with it when it runs. The step is part of this action:
        /// it shares its root. A step that throws fails this action with the exception's message.
        /// </summary>
        /// <param name="step">The step.</param>
        internal void Run(Action step) {
            try {
                if (step.Status == Status.Ready) {
                    step.root = root;
                    step.Start();
                }
                else {
                    step.Update();
                }
            }
            catch (Exception e) {
                Fail(e.Message);
            }
        }

        /// <summary>
        /// Ends this action as the step ended: succeeded, or failed for the step's reason.
        /// </summary>
        /// <param name="step">The step.</param>
        internal void Follow(Action step) {
            if (step.Status == Status.Succeeded) {
                Succeed();
            }
            else if (step.Status == Status.Failed) {
                Fail(step.StatusMessage);
            }
        }

        /// <summary>
        /// The command text that the action was started with, or its name and arguments.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString() {
            return command ?? string.Format("{0}({1})", Name, string.Join(", ", Arguments));
        }

        /// <summary>
        /// Makes a copy of the object in the scene.
        /// </summary>
        protected static T Instantiate<T>(T original) where T : UnityEngine.Object {
            return UnityEngine.Object.Instantiate(original);
        }

        /// <summary>
        /// Destroys the object.
        /// </summary>
        protected static void Destroy(UnityEngine.Object obj) {
            UnityEngine.Object.Destroy(obj);
        }
    }
}
