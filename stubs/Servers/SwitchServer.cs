// Stand-in for the network switch device (its /zeroconf HTTP interface): keeps an on/off state.
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class SwitchServer : LocalServer
    {
        int seq;

        public bool IsOn { get; set; }

        protected override string Answer(string method, string path, string body)
        {
            if (path == "/zeroconf/switch")
                IsOn = (string)JObject.Parse(body)["data"]["switch"] == "on";
            else if (path != "/zeroconf/info")
                return null;
            string data = path == "/zeroconf/info" ? ",\"data\":{\"switch\":\"" + (IsOn ? "on" : "off") + "\"}" : "";
            return "{\"seq\":" + ++seq + ",\"error\":0" + data + "}";
        }
    }
}
