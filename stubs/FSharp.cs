// Stand-in for the early F# runtime (Microsoft.FSharp.*) that the compiled program calls: only the members src/ uses.
namespace Microsoft.FSharp.Core
{
    public sealed class Unit
    {
    }

    public abstract class FastFunc<T, TResult>
    {
        public abstract TResult Invoke(T arg);
    }

    public static class OptimizedClosures
    {
        public abstract class FastFunc2<T1, T2, TResult>
        {
            public abstract TResult Invoke(T1 arg1, T2 arg2);
        }
    }

    public class FailureException : global::System.Exception
    {
        public FailureException(string message)
            : base(message)
        {
        }
    }

    // None is null.
    public sealed class Option<T>
    {
        public Option(T value)
        {
            this.Value = value;
        }

        public T Value { get; }
    }

    public sealed class Ref<T>
    {
        public T contents;

        public Ref(T contents)
        {
            this.contents = contents;
        }
    }

    public sealed class Tuple<T1, T2>
    {
        public Tuple(T1 item1, T2 item2)
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }
    }

    public static class Operators
    {
        public static global::Microsoft.FSharp.Collections.FSharpList<T> op_Append<T>(global::Microsoft.FSharp.Collections.FSharpList<T> list1, global::Microsoft.FSharp.Collections.FSharpList<T> list2)
        {
            return global::Microsoft.FSharp.Collections.ListModule.of_array<T>(global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Concat(list1, list2)));
        }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.Method)]
    public sealed class EntryPointAttribute : global::System.Attribute
    {
    }
}

namespace Microsoft.FSharp.Collections
{
    public abstract class FSharpList<T> : global::System.Collections.Generic.IEnumerable<T>
    {
        public static readonly global::Microsoft.FSharp.Collections.FSharpList<T> uniq_Empty = new _Empty();

        public sealed class _Empty : global::Microsoft.FSharp.Collections.FSharpList<T>
        {
        }

        public sealed class _Cons : global::Microsoft.FSharp.Collections.FSharpList<T>
        {
            public readonly T __Head;

            public readonly global::Microsoft.FSharp.Collections.FSharpList<T> __Tail;

            public _Cons(T head, global::Microsoft.FSharp.Collections.FSharpList<T> tail)
            {
                this.__Head = head;
                this.__Tail = tail;
            }
        }

        // Fails on the empty list, as F#'s List.head does.
        public T Head
        {
            get
            {
                return ((_Cons)this).__Head;
            }
        }

        public int Length
        {
            get
            {
                return global::System.Linq.Enumerable.Count(this);
            }
        }

        public global::System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            for (var list = this; list is _Cons cons; list = cons.__Tail)
            {
                yield return cons.__Head;
            }
        }

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public sealed class Set<T>
    {
        private readonly global::System.Collections.Generic.HashSet<T> items;

        public Set(global::System.Collections.Generic.IEnumerable<T> elements)
        {
            this.items = new global::System.Collections.Generic.HashSet<T>(elements);
        }

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        public bool Contains(T value)
        {
            return this.items.Contains(value);
        }
    }

    public static class SeqModule
    {
        public static void iter<T>(global::Microsoft.FSharp.Core.FastFunc<T, global::Microsoft.FSharp.Core.Unit> action, global::System.Collections.Generic.IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                action.Invoke(item);
            }
        }

        public static global::System.Collections.Generic.IEnumerable<T> filter<T>(global::Microsoft.FSharp.Core.FastFunc<T, bool> predicate, global::System.Collections.Generic.IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                if (predicate.Invoke(item))
                {
                    yield return item;
                }
            }
        }

        public static global::System.Collections.Generic.IEnumerable<TResult> map<T, TResult>(global::Microsoft.FSharp.Core.FastFunc<T, TResult> mapping, global::System.Collections.Generic.IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                yield return mapping.Invoke(item);
            }
        }

        public static bool exists<T>(global::Microsoft.FSharp.Core.FastFunc<T, bool> predicate, global::System.Collections.Generic.IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                if (predicate.Invoke(item))
                {
                    return true;
                }
            }
            return false;
        }

        public static TState fold<T, TState>(global::Microsoft.FSharp.Core.OptimizedClosures.FastFunc2<TState, T, TState> folder, TState state, global::System.Collections.Generic.IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                state = folder.Invoke(state, item);
            }
            return state;
        }

        public static global::System.Collections.Generic.IEnumerable<TResult> choose<T, TResult>(global::Microsoft.FSharp.Core.FastFunc<T, global::Microsoft.FSharp.Core.Option<TResult>> chooser, global::System.Collections.Generic.IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                var chosen = chooser.Invoke(item);
                if (chosen != null)
                {
                    yield return chosen.Value;
                }
            }
        }

        public static bool isEmpty<T>(global::System.Collections.Generic.IEnumerable<T> source)
        {
            return global::System.Linq.Enumerable.Any(source) == false;
        }

        public static global::Microsoft.FSharp.Collections.FSharpList<T> to_list<T>(global::System.Collections.Generic.IEnumerable<T> source)
        {
            return global::Microsoft.FSharp.Collections.ListModule.of_array<T>(global::System.Linq.Enumerable.ToArray(source));
        }

        public static global::System.Collections.Generic.IEnumerable<T> of_array<T>(T[] array)
        {
            return array;
        }
    }

    public static class ListModule
    {
        public static global::Microsoft.FSharp.Collections.FSharpList<T> filter<T>(global::Microsoft.FSharp.Core.FastFunc<T, bool> predicate, global::Microsoft.FSharp.Collections.FSharpList<T> list)
        {
            return global::Microsoft.FSharp.Collections.SeqModule.to_list<T>(global::Microsoft.FSharp.Collections.SeqModule.filter<T>(predicate, list));
        }

        /// <summary>
        /// Array.Sort with the default comparer orders strings by the current culture in this stub,
        /// unlike F#'s List.sort, which compares strings ordinally.
        /// </summary>
        public static global::Microsoft.FSharp.Collections.FSharpList<T> sort<T>(global::Microsoft.FSharp.Collections.FSharpList<T> list)
        {
            var array = global::System.Linq.Enumerable.ToArray(list);
            global::System.Array.Sort(array);
            return global::Microsoft.FSharp.Collections.ListModule.of_array<T>(array);
        }

        public static global::Microsoft.FSharp.Collections.FSharpList<T> of_array<T>(T[] array)
        {
            var list = global::Microsoft.FSharp.Collections.FSharpList<T>.uniq_Empty;
            for (var i = array.Length - 1; i >= 0; i--)
            {
                list = new global::Microsoft.FSharp.Collections.FSharpList<T>._Cons(array[i], list);
            }
            return list;
        }
    }
}

namespace Microsoft.FSharp.Control
{
    public interface IEvent<Delegate, Args>
    {
        void AddHandler(Delegate handler);

        void RemoveHandler(Delegate handler);

        void Add(global::Microsoft.FSharp.Core.FastFunc<Args, global::Microsoft.FSharp.Core.Unit> callback);
    }
}

namespace Microsoft.FSharp.Text
{
    public class PrintfFormat<Printer, State, Residue, Result>
    {
        public PrintfFormat(string value)
        {
            this.Value = value;
        }

        public string Value { get; }
    }

    public class PrintfFormat<Printer, State, Residue, Result, Tuple> : global::Microsoft.FSharp.Text.PrintfFormat<Printer, State, Residue, Result>
    {
        public PrintfFormat(string value)
            : base(value)
        {
        }
    }

    // A format without %s prints at once and gives Unit; one with %s gives a function of the string.
    public static class Printf
    {
        /// <summary>
        /// This stub always returns a string function, so with a format that holds no %s the cast
        /// to string throws InvalidCastException, whereas F#'s sprintf then gives the string
        /// itself.
        /// </summary>
        public static T sprintf<T>(global::Microsoft.FSharp.Text.PrintfFormat<T, global::Microsoft.FSharp.Core.Unit, string, string> format)
        {
            return (T)(object)new global::Microsoft.FSharp.Text.Printf.StringPrinter<string>(format.Value, null, "");
        }

        public static T fprintf<T>(global::System.IO.TextWriter writer, global::Microsoft.FSharp.Text.PrintfFormat<T, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> format)
        {
            return global::Microsoft.FSharp.Text.Printf.Print<T>(writer, format.Value, "");
        }

        public static T fprintfn<T>(global::System.IO.TextWriter writer, global::Microsoft.FSharp.Text.PrintfFormat<T, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> format)
        {
            return global::Microsoft.FSharp.Text.Printf.Print<T>(writer, format.Value, writer.NewLine);
        }

        private static T Print<T>(global::System.IO.TextWriter writer, string format, string end)
        {
            var printer = new global::Microsoft.FSharp.Text.Printf.StringPrinter<global::Microsoft.FSharp.Core.Unit>(format, writer, end);
            if (format.Contains("%s"))
            {
                return (T)(object)printer;
            }
            return (T)(object)printer.Invoke(null);
        }

        // Puts the string in place of %s, then returns the text, or writes it where a writer is given.
        private sealed class StringPrinter<TResult> : global::Microsoft.FSharp.Core.FastFunc<string, TResult>
        {
            private readonly string format;

            private readonly global::System.IO.TextWriter writer;

            private readonly string end;

            internal StringPrinter(string format, global::System.IO.TextWriter writer, string end)
            {
                this.format = format;
                this.writer = writer;
                this.end = end;
            }

            public override TResult Invoke(string arg)
            {
                // Only %s is filled in, and each %s takes this same one string, while F#'s printf
                // takes one argument for each placeholder and also handles others such as %d and
                // %%.
                var text = this.format.Replace("%s", arg);
                if (this.writer == null)
                {
                    return (TResult)(object)text;
                }
                this.writer.Write(text + this.end);
                return default(TResult);
            }
        }
    }
}
