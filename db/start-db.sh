#!/usr/bin/env bash
# Installs Debian's mariadb-server when it is missing, starts it on 127.0.0.1 when it is not running,
# and creates the bpocmss database and user with the schema loaded from scratch (bpocmss.sql).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if [ ! -x /usr/sbin/mariadbd ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  setsid mariadbd-safe --bind-address=127.0.0.1 >/dev/null 2>&1 < /dev/null &
  for _ in $(seq 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb <<SQL
DROP DATABASE IF EXISTS bpocmss;
CREATE DATABASE bpocmss CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'bpocmss'@'127.0.0.1' IDENTIFIED BY 'bpocmss';
CREATE USER IF NOT EXISTS 'bpocmss'@'localhost' IDENTIFIED BY 'bpocmss';
GRANT ALL ON bpocmss.* TO 'bpocmss'@'127.0.0.1';
GRANT ALL ON bpocmss.* TO 'bpocmss'@'localhost';
SQL
mariadb bpocmss < "$here/bpocmss.sql"
echo "bpocmss database ready on 127.0.0.1"
