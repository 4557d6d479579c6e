{
 "status": true,
 "is_force_calc_hash": false,
 "dlc_list": [
  {
   "file_path": "event_info.csv",
   "file_dir": "master/",
   "hash": "98f5c24b8dd211170626f82f05f77d36",
   "download_group": 1
  },
  {
   "file_path": "banner_list.csv",
   "file_dir": "master/",
   "hash": "4cf875fbec1d3bdd35b5ce2de502b3cd",
   "download_group": 1
  },
  {
   "file_path": "se_list.csv",
   "file_dir": "sound/",
   "hash": "a38fbaf264b2c50a2e596c5caf6a26fe",
   "download_group": 2
  },
  {
   "file_path": "AssetBundle/event_bonus.unity3d",
   "file_dir": "",
   "hash": "eb4cd3ff76bb5726ac379c3076882e9c",
   "download_group": 3
  },
  {
   "file_path": "AssetBundle/event_deck.unity3d",
   "file_dir": "",
   "hash": "eb4cd3ff76bb5726ac379c3076882e9c",
   "download_group": 3
  },
  {
   "file_path": "AssetBundle/event_mypage.unity3d",
   "file_dir": "",
   "hash": "eb4cd3ff76bb5726ac379c3076882e9c",
   "download_group": 3
  },
  {
   "file_path": "AssetBundle/event_ranking.unity3d",
   "file_dir": "",
   "hash": "eb4cd3ff76bb5726ac379c3076882e9c",
   "download_group": 3
  },
  {
   "file_path": "AssetBundle/story_map.unity3d",
   "file_dir": "",
   "hash": "eb4cd3ff76bb5726ac379c3076882e9c",
   "download_group": 3
  }
 ]
}