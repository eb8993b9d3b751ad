// Stand-in for the course server behind NetworkManager: stores each course it is sent and answers with it as stored.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class CourseServer : LocalServer
    {
        public readonly List<JObject> Courses = new List<JObject>();

        protected override string Answer(string method, string path, string body)
        {
            if (path != "/courses")
                return null;
            JObject course = JObject.Parse(body);
            course["id"] = Courses.Count + 1;
            Courses.Add(course);
            return course.ToString(Formatting.None);
        }
    }
}
