/*
 * Maps action names to Action subclasses and builds instances from text such as walk(Bob, 3).
 * Register reads each type's Name from an instance made without running any constructor, then
 * stores the name-to-type pair. Parse pulls the name and the arguments out with regular
 * expressions. It then builds the action through a string[] constructor or a parameterless one,
 * and stores the command text on it.
 */
using System;
using System.Text.RegularExpressions;
using Renlavex.Actions;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Action = Renlavex.Actions.Action;


namespace Renlavex.Api
{
    class ActionParser
    {
        private Dictionary<string, Type> actionTypes = new Dictionary<string, Type>();

        internal void Register<T>() where T : Action
        {
            Register(typeof(T));
        }

        internal void Register(Type type)
        {
            if (!actionTypes.ContainsValue(type))
            {
                Action action = FormatterServices.GetUninitializedObject(type) as Action;
                // Registering the same type twice does nothing because of the ContainsValue check;
                // a different type that reports an existing name throws.
                if (actionTypes.ContainsKey(action.Name)) throw new Exception("An action with the same name already exists: " + action.Name);
                actionTypes.Add(action.Name, type);
            }
        }

        internal Action Parse(string actionString)
        {
            // The name is the run of letters directly before a "(", so "start walk(Bob)" gives
            // "walk". With no match Value is empty, the lookup below fails and Parse returns null.
            string actionName = Regex.Match(actionString, @"[a-zA-Z]+(?=\()")?.Value ?? "";

            // Each alternative takes either a double-quoted argument, which may contain commas, or
            // an unquoted one without quotes, apostrophes or commas. The left side must be "(" or
            // "," and the right side "," or ")". The quote marks stay in the captured value; for
            // walk(Bob, 3) the trimmed results are "Bob" and "3".
            var arguments = Regex.Matches(actionString, "(?<=\\()\"[^\"]+\"(?=\\))" +
                                                    "|(?<=\\()\"[^\"]+\"(?=,)" +
                                                    "|(?<=,)\\s*\"[^\"]+\"(?=,)" +
                                                    "|(?<=,)\\s*\"[^\"]+\"(?=\\))" +
                                                    "|(?<=\\()[^\"',]+(?=,)" +
                                                    "|(?<=,)[^\"',]+(?=,)" +
                                                    "|(?<=,)[^\"',]+(?=\\))" +
                                                    "|(?<=\\()[^\"',]+(?=\\))");

            string[] convertedArguments = new string[arguments.Count];
            for (int i = 0; i < arguments.Count; i++)
            {
                convertedArguments[i] = arguments[i].Value.Trim();
            }
            if (actionTypes.ContainsKey(actionName))
            {
                Action returnAction = null;
                if (convertedArguments.Length != 0)
                {
                    // The array is wrapped in object[] so it reaches the constructor as one
                    // string[] argument; the type must declare such a constructor.
                    returnAction = Activator.CreateInstance(actionTypes[actionName], new object[] { convertedArguments }) as Action;
                }
                else if(actionTypes[actionName].GetConstructor(Type.EmptyTypes) != null)
                {
                    returnAction = Activator.CreateInstance(actionTypes[actionName]) as Action;
                }
                else
                {
                    // No arguments were given and the type has no parameterless constructor.
                    throw new NotEnoughArgumentException(actionName);
                }
                // The stored command is the whole input, minus any leading "start " prefix.
                returnAction.command = Regex.Replace(actionString, @"^start\s+", "").Trim();
                return returnAction;
            }
            else
            {
                return null;
            }
        }
    }
}
