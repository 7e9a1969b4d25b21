/*
 * Checks the StandardApp shared objects: PrepareForSerialization packs an object's fields into one
 * '|'-separated Serialized line, and setting Serialized, or reading the JSON that carries it,
 * rebuilds the fields, which the round-trip tests compare field by field. Other tests cover when
 * the JSON request objects count as empty, posting one as JSON to a local HTTP listener, the
 * reprise-code check, and reading and building competence strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Jalvezo.Ch.StandardApp;
using Newtonsoft.Json;
using Xunit;

namespace BookingEvent.Tests
{
    public class StandardAppTests
    {
        [Fact]
        public void InstructorRoundTripsWithLanguagesAndCompetences()
        {
            // The phone number holds a '|', the field separator, and must still survive the round
            // trip.
            var instructor = new AppInstructor10
            {
                Id = 12, Flag = 3, Name = "Meier", Firstname = "Anna", Phone = "079 123|45",
                Qualification = new AppCompetence { Qualification = AppCompetence.QUALIF_INSTRUCTOR },
                Competences = AppCompetence.GetAllCompetences("I.S1P-B3R"),
                Languages = new List<string> { "fr", "de" }
            };
            // Must run before Serialized is read; a new object given only Serialized gets every
            // field back.
            instructor.PrepareForSerialization();

            var read = new AppInstructor10 { Serialized = instructor.Serialized };
            // Preparing marks the object as shared.
            Assert.True(instructor.IsSharedObject);
            Assert.Equal((12, 3, "Meier", "Anna", "079 123|45"), (read.Id, read.Flag, read.Name, read.Firstname, read.Phone));
            Assert.Equal("I", read.Qualification.Qualification);
            Assert.Equal(2, read.Competences.Count);
            // HasCompetence checks activity, level and field together.
            Assert.True(AppCompetence.HasCompetence(read.Competences, AppCompetence.ACTIVITY_SNOWBOARD, AppCompetence.LEVEL_INTERMEDIATE, AppCompetence.FIELD_FREERIDE));
            Assert.Equal(new[] { "fr", "de" }, read.Languages);
        }

        [Fact]
        public void ConfigWithAnEmptyFirstItemKeepsEveryField()
        {
            // An empty first item must not shift the fields that follow.
            var config = new AppConfig10 { Background = "", BgColor = "#fbeadb", ColorListItem4 = "#156f30", ScanTryHarder = true, ScanDelayMilliseconds = 1000, ScanAutoFocusMilliseconds = 3000 };
            config.PrepareForSerialization();
            // All 17 fields are written, the empty first one included.
            Assert.Equal(17, config.Serialized.Split('|').Length);

            // As the server sends it: JSON around the serialized line.
            var read = JsonConvert.DeserializeObject<AppConfig10>(JsonConvert.SerializeObject(config));
            Assert.True(read.IsSharedObject);
            Assert.Equal(("", "#fbeadb", "#156f30", true, 1000, 3000), (read.Background, read.BgColor, read.ColorListItem4, read.ScanTryHarder, read.ScanDelayMilliseconds, read.ScanAutoFocusMilliseconds));
        }

        [Fact]
        public void CodebarAndErrorRoundTrip()
        {
            // A null text and a time with seconds must both come back unchanged.
            var codebar = new AppCodebar10 { DemandeId = 1001, CodebarDyna = "D1", GrpId = 2, RepriseCode = "1234.5678", SpectacleText = null, DateAndTime = new DateTime(2026, 12, 24, 20, 30, 15), Place = "Arena" };
            codebar.PrepareForSerialization();
            // The objects travel as a JSON array.
            var read = JsonConvert.DeserializeObject<List<AppCodebar10>>(JsonConvert.SerializeObject(new[] { codebar }))[0];
            Assert.Equal((1001, "D1", 2, "1234.5678", null, new DateTime(2026, 12, 24, 20, 30, 15), "Arena"), (read.DemandeId, read.CodebarDyna, read.GrpId, read.RepriseCode, read.SpectacleText, read.DateAndTime, read.Place));

            var error = new AppError { Send = true, Context = null, Subject = "a|b", Body = "x" };
            error.PrepareForSerialization();
            // True is written as is, null as (null), and a '|' inside a field as #@\!, so
            // splitting on '|' still finds four fields.
            Assert.Equal("True|(null)|a#@\\!b|x", error.Serialized);
            var readError = new AppError { Serialized = error.Serialized };
            Assert.Equal((true, null, "a|b", "x"), (readError.Send, readError.Context, readError.Subject, readError.Body));
        }

        [Fact]
        public void JsonObjectsKnowWhenTheyAreEmpty()
        {
            // A default JCategory is empty, but an empty SubCategories list already makes it
            // non-empty.
            Assert.True(new JCategory().IsNull());
            Assert.False(new JCategory { SubCategories = new List<JSubCategory>() }.IsNull());
            Assert.True(new JSubCategory().IsNull());
            // BCCategory and a default JErrorMessage count as non-empty, while a JErrorMessage
            // with no text and RC_OK counts as empty.
            Assert.False(new BCCategory().IsNull());
            Assert.False(new JErrorMessage().IsNull());
            Assert.True(new JErrorMessage(null, JErrorMessage.RC_OK).IsNull());
            Assert.True(new JRequestInstructor().IsNull());
            // A request stops being empty once a date is set.
            Assert.False(new JRequestInstructor { ActivFrom = new DateTime(2026, 1, 1) }.IsNull());
            Assert.True(BaseJson.IsJsonContent("[{}]"));
            Assert.False(BaseJson.IsJsonContent("Error 500"));

            // SerializeJson output reads back with Json.NET, nested list included.
            var category = JsonConvert.DeserializeObject<JCategory>(new JCategory { Id = "1", SubCategories = new List<JSubCategory> { new JSubCategory { Id = "1a", Name = "Kids" } } }.SerializeJson());
            Assert.Equal("Kids", category.SubCategories[0].Name);
        }

        [Fact]
        public async Task PostJsonSendsTheObjectAsOneJsonLine()
        {
            // Binding port 0 gets a free port from the system; it is released so HttpListener can
            // take it.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // The listener is waiting before the post starts, and the post is awaited only after
            // the reply is sent, so neither side blocks the other.
            Task<HttpListenerContext> request = server.GetContextAsync();

            Task<System.Net.Http.HttpResponseMessage> post = new JErrorMessage("Full", JErrorMessage.RC_WARNING).PostJson(url);
            HttpListenerContext context = await request;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // Closing the response sends the default 200 status that the post is checked against.
            context.Response.Close();

            Assert.True((await post).IsSuccessStatusCode);
            Assert.Equal("application/json; charset=utf-8", context.Request.ContentType);
            // The body is one JSON line ending in a newline, with RC_WARNING sent as 10.
            Assert.Equal("{\"Message\":\"Full\",\"RetCode\":10}" + Environment.NewLine, body);
        }

        [Fact]
        public void RepriseCodesAreChecked()
        {
            // Eight digits, optionally split four and four by '.' or '-'; a trailing '#' sets
            // withAutoReturn.
            Assert.True(AppCodebar.IsValidRepriseCode("1234.5678#", out bool withAutoReturn));
            Assert.True(withAutoReturn);
            Assert.True(AppCodebar.IsValidRepriseCode("1234-5678", out withAutoReturn));
            Assert.False(withAutoReturn);
            Assert.True(AppCodebar.IsValidRepriseCode("12345678", out _));
            // Seven digits, or a space in the code, fail.
            Assert.False(AppCodebar.IsValidRepriseCode("1234.567", out _));
            Assert.False(AppCodebar.IsValidRepriseCode("12-34 5678", out _));
        }

        [Fact]
        public void CompetencesAreParsedAndBuilt()
        {
            // The qualification is the part before the dot; a null string gives QUALIF_OTHER.
            Assert.Equal("B", AppCompetence.GetQualifcation("B.S5S").Qualification);
            Assert.Equal(AppCompetence.QUALIF_OTHER, AppCompetence.GetQualifcation(null).Qualification);
            // Three parts give only two competences, and neither is ski at beginner level on the
            // slope.
            List<AppCompetence> competences = AppCompetence.GetAllCompetences("B.S5S-xx-T1P");
            Assert.Equal(2, competences.Count);
            Assert.False(AppCompetence.HasCompetence(competences, AppCompetence.ACTIVITY_SKI, AppCompetence.LEVEL_BEGINNER, AppCompetence.FIELD_SLOPE));
            // An unknown level throws, quoting the bad digit.
            Assert.Equal("Bad Sc level: '9'", Assert.Throws<Exception>(() => AppCompetence.GetAllCompetences("I.S9P")).Message);
            // With a null qualification the string starts with the dot and joins the competences
            // with '-'; an empty list gives null.
            Assert.Equal(".S5S-T1P", AppCompetence.SetQualifcationAndCompetences(null, competences));
            Assert.Null(AppCompetence.SetQualifcationAndCompetences(null, new List<AppCompetence>()));
        }
    }
}
