// Part of the app's server stand-in: the records it keeps, seeded from its data file.
using System;
using System.Collections.Generic;

namespace BackendStandIn
{
    public class Data
    {
        public int invite_tokens;
        public List<User> users = new List<User>();
        public List<Quiz> quizzes = new List<Quiz>();
        public List<Film> films = new List<Film>();
        public List<District> districts = new List<District>();
        public List<Poster> posters = new List<Poster>();
        public List<Gift> gifts = new List<Gift>();
        public List<Video> videos = new List<Video>();
    }

    public class User
    {
        public int id;
        public string first_name, last_name, email, password, mobile, pic = "user.png";
        public int wallet;
        public string created = DateTime.Now.ToString("yyyy-MM-dd");
    }

    public class Question
    {
        public string question;
        public string[] options;
        public int answer;
    }

    public class Quiz
    {
        public int id;
        public string caption, date, time, prize;
        public List<Question> questions = new List<Question>();
        public DateTime Start => DateTime.Parse(date + " " + time, System.Globalization.CultureInfo.InvariantCulture);
    }

    public class Entry
    {
        public int user_id;
        public string lotto_no, location;
    }

    public class Film
    {
        public int id;
        public string name, pic, summary, release_date, result_date;
        public List<Entry> entries = new List<Entry>();
        public DateTime ResultDate => DateTime.Parse(result_date, System.Globalization.CultureInfo.InvariantCulture);
    }

    public class District
    {
        public int id;
        public string name;
    }

    public class Poster
    {
        public int id;
        public string title, main_pic, description;
        public List<string> pics = new List<string>();
    }

    public class Gift
    {
        public int id;
        public string name, image, description, status = "1", created = "2026-01-01";
        public int rate;
    }

    public class Video
    {
        public int id;
        public string category, title, description, link, pic;
        public int views, amount, remaining;
    }

    public class Invitation
    {
        public int id, user_id;
        public string email;
        public bool collected;
    }

    public class Answer
    {
        public int quiz, question, user, pick;
        public bool right;
    }

    public class Review
    {
        public int film, user, rating;
        public string text;
        public DateTime date;
    }

    public class View
    {
        public int user, video;
        public string category;
        public DateTime date;
        public bool paid;
    }
}
