// Stand-in for the game's servers: the world file (JSON) that the stand-in answers from.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

public class World
{
    // The game servers the login server lists (LS2C_Login_Proof_Res.LoginGameServer fields).
    public List<JsonObject> gameServers = new List<JsonObject>();

    // The account id the login server answers for a login (LS2C_Login_Proof_Res.accountID).
    public int accountId = 1;

    // The answer to a game request, by request opcode (name or number): the fields of the
    // response type that NetReceiver registers for that opcode.
    public Dictionary<string, JsonObject> responses = new Dictionary<string, JsonObject>();

    // Pushes sent after the answer to the request named by the key (before it, where "before").
    public Dictionary<string, List<Push>> pushes = new Dictionary<string, List<Push>>();

    public class Push
    {
        public string opcode { get; set; }
        public JsonObject body { get; set; }
        public bool before { get; set; }
    }

    public static World Load(string path)
    {
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        return JsonSerializer.Deserialize<World>(File.ReadAllText(path), options);
    }
}
