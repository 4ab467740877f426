// top.js: a stand-in for the ad service's script; it shows no ad.
