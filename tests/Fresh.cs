using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace Tests
{
	// Runs a test body in a fresh process-like world: the game, the stand-ins and this assembly are
	// loaded anew in a collectible context, so the game's static state (singletons, GameAction's
	// listeners, the engine) starts empty, and PlayerPrefs live in a folder of their own.
	public static class Fresh
	{
		static readonly string[] own = { "DuckGame", "UnityStubs", "Example", "Tests" };

		class Context : AssemblyLoadContext
		{
			readonly string dir;

			public Context(string dir) : base(true) { this.dir = dir; }

			protected override Assembly Load(AssemblyName name)
			{
				return Array.IndexOf(own, name.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll")) : null;
			}
		}

		// body: a static method of this assembly.
		public static void Run(Action body)
		{
			string data = Path.Combine(Path.GetTempPath(), "duck-test-" + Guid.NewGuid().ToString("N"));
			try
			{
				Run(body, data);
			}
			finally
			{
				if (Directory.Exists(data))
					Directory.Delete(data, true);
			}
		}

		// body: a static method of this assembly that takes one argument.
		public static void Run(Action<string> body, string argument)
		{
			string data = Path.Combine(Path.GetTempPath(), "duck-test-" + Guid.NewGuid().ToString("N"));
			try
			{
				Run(body.Method, data, argument);
			}
			finally
			{
				if (Directory.Exists(data))
					Directory.Delete(data, true);
			}
		}

		// Two starts of the game on one save: the second sees what the first saved.
		public static void Twice(Action first, Action second)
		{
			string data = Path.Combine(Path.GetTempPath(), "duck-test-" + Guid.NewGuid().ToString("N"));
			try
			{
				Run(first, data);
				Run(second, data);
			}
			finally
			{
				if (Directory.Exists(data))
					Directory.Delete(data, true);
			}
		}

		static void Run(Action body, string data)
		{
			Run(body.Method, data);
		}

		static void Run(MethodInfo body, string data, params object[] arguments)
		{
			var ctx = new Context(AppContext.BaseDirectory);
			try
			{
				Assembly tests = ctx.LoadFromAssemblyName(new AssemblyName("Tests"));
				Assembly stubs = ctx.LoadFromAssemblyName(new AssemblyName("UnityStubs"));
				Type runtime = stubs.GetType("UnityStub.Runtime");
				runtime.GetField("DataPath").SetValue(null, data);
				runtime.GetField("Echo").SetValue(null, false);
				MethodBase m = tests.ManifestModule.ResolveMethod(body.MetadataToken);
				m.Invoke(null, arguments);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			finally
			{
				ctx.Unload();
			}
		}
	}
}
