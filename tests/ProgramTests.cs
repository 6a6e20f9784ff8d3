/*
 * Tests that drive the program's entry point through redirected Console input and output, feeding
 * typed lines and checking the printed text. Run swaps Console in and out, invokes the entry point
 * on a background thread, and waits until the reader runs out of lines or Main throws. Run then
 * returns the captured output, and any exception Main threw is left in a shared field for the test
 * to inspect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace 通用逐差.Tests
{
    // Main reads until the window is closed and never returns, so it runs on a background
    // thread; the tests stay in one class because they share the Console.
    public class ProgramTests
    {
        // Gives the typed lines, then signals and blocks where Main would read past them.
        class BlockingReader : TextReader
        {
            readonly Queue<string> lines;
            public readonly ManualResetEventSlim End = new ManualResetEventSlim();

            public BlockingReader(string[] lines)
            {
                this.lines = new Queue<string>(lines);
            }

            public override string ReadLine()
            {
                if (lines.Count > 0)
                    return lines.Dequeue();
                // Tells Run that every typed line has been consumed.
                End.Set();
                // Sleeping forever keeps Main from ever seeing end of input; the thread is a
                // background one, so it won't keep the test process alive.
                Thread.Sleep(Timeout.Infinite);
                return null;
            }
        }

        Exception thrown;

        string Run(params string[] input)
        {
            var reader = new BlockingReader(input);
            var output = new StringWriter();
            Console.SetIn(reader);
            Console.SetOut(output);
            MethodInfo main = Assembly.Load("Program").EntryPoint;
            var thread = new Thread(() =>
            {
                // Invariant culture makes numbers print with a dot, matching expected strings such
                // as 4.5.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                try
                {
                    main.Invoke(null, new object[] { new string[0] });
                }
                catch (TargetInvocationException ex)
                {
                    // Unwraps reflection's wrapper so tests see the exception type Main itself
                    // threw.
                    thrown = ex.InnerException;
                }
                // Also signals when Main ends or throws, so Run need not wait out the timeout.
                reader.End.Set();
            });
            thread.IsBackground = true;
            thread.Start();
            Assert.True(reader.End.Wait(TimeSpan.FromSeconds(30)));
            return output.ToString();
        }

        [Fact]
        public void PairsReadingIWithReadingIPlusN()
        {
            // With n=2, readings 1,2,5,7 pair 1 with 5 and 2 with 7, giving differences 4 and 5.
            // Their mean is 4.5, and 0.7071… is their sample standard deviation; 0.5 is that value
            // divided by √2.
            string output = Run("2", "1", "2", "5", "7");
            Assert.Contains("4   5   " + Environment.NewLine, output);
            Assert.Contains("Δx的平均值为4.5" + Environment.NewLine, output);
            Assert.Contains("S(x)=0.7071067811865476" + Environment.NewLine, output);
            Assert.Contains("S(-x)=0.5" + Environment.NewLine, output);
        }

        [Fact]
        public void BadReadingStartsAFreshRoundWithTheSameN()
        {
            // The blank line after 9 is the bad reading, and the four readings after it should
            // give the same 4.5 as a clean run.
            string output = Run("2", "9", "", "1", "2", "5", "7");
            int error = output.IndexOf("错误：");
            Assert.True(error >= 0);
            string after = output.Substring(error);
            Assert.Contains("----请输入前2个值----", after);
            Assert.Contains("Δx的平均值为4.5", after);
        }

        [Fact]
        public void NonIntegerNEndsTheProgram()
        {
            Run("x");
            Assert.IsType<FormatException>(thrown);
        }
    }
}
