-- The local master database: the tables and columns the story selection and story SNS DAOs read.
-- A row is live while del_flag = 0.

CREATE TABLE m_story_selection (
    m_story_selection_id INTEGER PRIMARY KEY,
    question TEXT,
    bg_file_name TEXT,
    swf_file_name TEXT,
    del_flag INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE m_story_selection_choice (
    m_story_selection_choice_id INTEGER PRIMARY KEY,
    m_story_selection_id INTEGER,
    answer TEXT,
    swf_file_name TEXT,
    se_file_name TEXT,
    sort_number INTEGER,
    del_flag INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE m_story_sns_timeline (
    m_story_sns_timeline_id INTEGER PRIMARY KEY,
    name TEXT,
    birthday TEXT,
    location TEXT,
    profile_file_name TEXT,
    profile_thumbnail_file_name TEXT,
    profile_link_icon_file_name TEXT,
    friend_link_icon_file_name TEXT,
    base_timeline_flag INTEGER NOT NULL DEFAULT 0,
    del_flag INTEGER NOT NULL DEFAULT 0
);

-- Which posts appear on which timeline.
CREATE TABLE r_story_sns_post (
    r_story_sns_post_id INTEGER PRIMARY KEY,
    m_story_sns_timeline_id INTEGER,
    m_story_sns_post_id INTEGER,
    del_flag INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE m_story_sns_post (
    m_story_sns_post_id INTEGER PRIMARY KEY,
    title TEXT,
    icon_file_name TEXT,
    location TEXT,
    post_date TEXT,
    body TEXT,
    post_image_file_name TEXT,
    post_image_thumbnail_file_name TEXT,
    comment_count INTEGER,
    link_m_story_sns_timeline_id INTEGER,
    m_effect_set_id INTEGER,
    trigger_type INTEGER,
    sort_number INTEGER,
    del_flag INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE m_story_sns_comment (
    m_story_sns_comment_id INTEGER PRIMARY KEY,
    m_story_sns_post_id INTEGER,
    name TEXT,
    icon_file_name TEXT,
    body TEXT,
    comment_date TEXT,
    link_m_story_sns_timeline_id INTEGER,
    m_effect_set_id INTEGER,
    sort_number INTEGER,
    del_flag INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE m_story_sns_profile (
    m_story_sns_profile_id INTEGER PRIMARY KEY,
    m_story_sns_timeline_id INTEGER,
    m_effect_set_id INTEGER,
    profile_category_name TEXT,
    icon_file_name TEXT,
    body TEXT,
    del_flag INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE m_story_sns_timeline_link (
    m_story_sns_timeline_link_id INTEGER PRIMARY KEY,
    m_story_sns_timeline_id INTEGER,
    link_m_story_sns_timeline_id INTEGER,
    name TEXT,
    icon_file_name TEXT,
    mutual_friend_count INTEGER,
    sort_number INTEGER,
    del_flag INTEGER NOT NULL DEFAULT 0
);
