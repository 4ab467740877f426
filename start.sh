#!/bin/bash
# Starts the site at http://127.0.0.1:8080/ in the foreground: the upstream's stand-in
# (stubs/upstream.py on 127.0.0.1:8899), fastcgi-mono-server4 on src/ with http_proxy
# pointing at the stand-in (127.0.0.1:9000), and nginx in front of it. Ctrl-C stops all three.
root=$(cd "$(dirname "$0")" && pwd)
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log $run/access.log;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    include /etc/nginx/mime.types;
    server {
        listen 127.0.0.1:8080;
        root $root/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
trap 'trap - INT TERM EXIT; kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' INT TERM EXIT
python3 "$root/stubs/upstream.py" 8899 &
http_proxy=http://127.0.0.1:8899 fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 &
nginx -c "$run/nginx.conf" -p "$run" -e "$run/error.log" &
echo "Serving http://127.0.0.1:8080/default.aspx (Ctrl-C stops it)"
wait
