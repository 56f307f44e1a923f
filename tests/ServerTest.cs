using EngineHost;
using Example;
using Stubs.Server;

namespace Tests
{
    // A test with the game server's stand-in, which the engine's proxy setting points at.
    public abstract class ServerTest : EngineTest
    {
        protected readonly GameServer Server = new GameServer();

        protected ServerTest()
        {
            Engine.Proxy = Server.Address;
        }

        public override void Dispose()
        {
            Server.Dispose();
            base.Dispose();
        }

        protected StartScreen OpenStart()
        {
            StartScreen screen = null;
            Engine.LoadScene(Scenes.Start, () => screen = Scenes.StartScreen(Server.Address));
            return screen;
        }

        // Opens the start screen and runs until a server has answered the ping.
        protected StartScreen StartAndReachServer()
        {
            StartScreen screen = OpenStart();
            Engine.RunUntil(() => screen.Check.CurrentValidDomain.Length > 0);
            Engine.Step();
            return screen;
        }
    }
}
